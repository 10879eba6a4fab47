/*
 * Shows the level object matching the current level from the game data singleton when the scene
 * starts.
 */
using UnityEngine;

public class LoadSceneAnimation : MonoBehaviour {

	public GameObject[] level;
	private string currentlevel;

	AsyncOperation op;
	// Use this for initialization
	void Start () {
		
		currentlevel = Singleton<GameDataSingleton>.Instance.currentLevel;
		// Level numbers 1 to 9 map to level[0] through level[8]; for example "4" activates
		// level[3]. Any other number activates nothing.
		switch(int.Parse(currentlevel))
		{
		case 1:
			level[0].SetActive(true);
			break;
		case 2:
			level[1].SetActive(true);
			break;
		case 3:
			level[2].SetActive(true);
			break;
		case 4:
			level[3].SetActive(true);
			break;
		case 5:
			level[4].SetActive(true);
			break;
		case 6:
			level[5].SetActive(true);
			break;
		case 7:
			level[6].SetActive(true);
			break;
		case 8:
			level[7].SetActive(true);
			break;
		case 9:
			level[8].SetActive(true);
			break;
		
		}
	}
	


}
