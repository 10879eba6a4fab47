/*
 * Fills a high-score table for one difficulty, chosen per instance by difficultPanel. Awake
 * fetches the three difficulty lists and sorts each by score, highest first. OnEnable writes entry
 * i's score, level range and date into row i of the three label arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoreUIController : MonoBehaviour {

	public Level_Difficult difficultPanel;

	public UILabel[] scoreLabel;
	public UILabel[] levelLabel;
	public UILabel[] DateLabel;
	private List<HightScore> easyHigh;
	private List<HightScore> normalHigh;
	private List<HightScore> hardHigh;
	void Awake(){
		easyHigh = sortList (Singleton<GameDataSingleton>.Instance.getHighScoreByDifficult (Level_Difficult.Easy));
		normalHigh = sortList (Singleton<GameDataSingleton>.Instance.getHighScoreByDifficult (Level_Difficult.Normal));
		hardHigh = sortList (Singleton<GameDataSingleton>.Instance.getHighScoreByDifficult (Level_Difficult.Hard));
	}

	void OnEnable(){
		switch (difficultPanel) {
			case Level_Difficult.Easy:
				// Each label array needs at least as many rows as the list; rows past the list's
				// count keep their earlier text.
				for (int i = 0; i < easyHigh.Count; i++) {
					scoreLabel [i].text = easyHigh [i].score.ToString ();
					levelLabel [i].text = easyHigh[i].leveltolevel;
					DateLabel [i].text = easyHigh [i].date;
				}
				break;
			case Level_Difficult.Normal:
		
				for (int i = 0; i < normalHigh.Count; i++) {
					scoreLabel [i].text = normalHigh [i].score.ToString ();
					levelLabel [i].text = normalHigh[i].leveltolevel;
					DateLabel [i].text = normalHigh [i].date;
				}
				break;
			case Level_Difficult.Hard:
				for (int i = 0; i < hardHigh.Count; i++) {
					scoreLabel [i].text = hardHigh [i].score.ToString ();
					levelLabel [i].text = hardHigh[i].leveltolevel;
					DateLabel [i].text = hardHigh [i].date;
				}
				break;
			default:
				break;
			}
	}


	/// <summary>
	/// Sorts the given list in place, highest score first, and returns that same list; equal scores
	/// are not swapped. For example, 5, 9, 7 becomes 9, 5, 7 and then 9, 7, 5.
	/// </summary>
	private List<HightScore> sortList(List<HightScore> scoreList){
		HightScore tmp;
		int i, j, n = scoreList.Count;
		for (i = 0; i < n; i++) {
			for (j = i + 1; j < n; j++) {
				if (scoreList [i].score < scoreList [j].score) {
					tmp = scoreList [i];
					scoreList [i] = scoreList [j];
					scoreList [j] = tmp;
				}	
			}
		}
		return scoreList;
	}
}
