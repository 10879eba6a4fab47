/*
 * Runs the in-game HUD and the flows around it: pause, the win sequence and score tally, the
 * continue-or-game-over prompt, bombs, spare-life icons and the super bullet gauge. Start copies
 * stored state from GameDataSingleton (bombs, lives, scores) into widgets and prepares the ads.
 * Gameplay code then calls the public methods, which change that singleton and refresh the
 * matching widget. A win runs showWinPanel, then playerMoveToWin three seconds later, and that
 * tween's completion calls showWin; the item tally is started separately by showWinItems. A loss
 * runs showContinueConfirm, which either ends the game or starts a countdown that the continue
 * buttons cancel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;
using UnityStandardAssets.CrossPlatformInput;

public class GameUIController : MonoBehaviour {
	/// <summary>
	/// Supplies the player instance and the per-item score multipliers that showWinItems uses.
	/// </summary>
	public GameDataManager gameDataManager;

	public GameObject PauseButton,ResumeButton,ResumeButton2;
	public GameObject SettingPanel;
	public GameObject MainMenuButton;
	public GameObject PausePanel;
	public GameObject WinPanel;
	//win items
	public GameObject [] Winitems;
	/// <summary>
	/// Indices 0–5 hold the life, bomb, bullet and three gem subtotals; index 6 holds the grand
	/// total, which counts down during the tally.
	/// </summary>
	public UILabel[] WinitemsLabel;
	public GameObject ConfinueConfirm;
	public GameObject GameOverPanel;
	public GameObject WarningAnimaition;
	//super bullet
	public UISprite SuperBulletProgress;
	/// <summary>
	/// Seconds for the gauge to fill from 0 to 1: each fewtimes-second step adds
	/// fewtimes/SuperBulletCd, e.g. 0.2/30 ≈ 0.0067, so 150 steps.
	/// </summary>
	public float SuperBulletCd = 30f;
	/// <summary>
	/// Divisor for the drain rate: each step removes 2·fewtimes/SuperBullettime, e.g. 0.4/5 = 0.08,
	/// so a full gauge empties in 13 steps of 0.2 s.
	/// </summary>
	public float SuperBullettime = 5f;
	public GameObject SuperBulletButton;
	private WaitForSeconds littleFewTime = new WaitForSeconds(0.01f);
	
	[HideInInspector]
	public bool isUsingBomb = false;
	/// <summary>
	/// One icon per bomb held; AddBomb allows up to 6, so indices up to 5 are used.
	/// </summary>
	public GameObject[] Bomb;
	public UIButton BombButton;
	public Transform bombprefab;

	public UILabel HighScore;
	public UILabel CurrentScore;
	/// <summary>
	/// Spare-life icons: with n lives, icons 0 to n−2 are shown.
	/// </summary>
	public UISprite[] LifeGroup;
	public Transform ScreenEnd;
	/// <summary>
	/// Two markers showing how many continues remain (1 or 2).
	/// </summary>
	public GameObject[] ContinueTimes;
	public UILabel timedownLabel;
	/// <summary>
	/// Four anchors: 0 and 1 place the bomb button and gauge for hand setting 0, and 2 and 3 place
	/// them for any other value.
	/// </summary>
	public GameObject[] LeftRightHand;
	public GameObject CullingBG;
	public AudioClip BGM;
	public AudioClip Button;
	public AudioClip Warning;
	public AudioClip winitemclip;
	public AudioClip totalScore;
	public AudioClip winclip;
	
	public GameObject ContinueLabel;
	public GameObject addOneLifeButton;

	private WaitForSeconds waitItemShow;
	public float showItemtime = 1f;
	public float fewtimes = 0.2f;
	private WaitForSeconds fewtime;
	private Plane1BulletController pbc;
	private PlayerKillable pk;
	private PlayerController pc;
	private SpawnPool _poolManager;
	private GoogleMobileAdBanner banner2;

	/// <summary>
	/// Stored top score for the current difficulty, cached in initHighScoreLabel and compared
	/// against in changeScoreLabel.
	/// </summary>
	private int highscore;
	/// <summary>
	/// Subtotals computed by showWinItems; showWinItem then drains allScore into the stored total.
	/// </summary>
	private int lifeSc,BombSc,BulletSc,Gem1Sc,Gem2Sc,Gem3Sc,allScore;

	/// <summary>
	/// Set by the continue buttons so that a countdown running out does not show game over.
	/// </summary>
	private bool isContinue;
	/// <summary>
	/// Shared by both gauge coroutines: during filling it keeps a second fill loop from starting;
	/// during the drain, true means drain and false means refill to full first.
	/// </summary>
	private bool isFilling;
	/// <summary>
	/// When set, the fill loop stops yielding, so the gauge fills within a single frame; it is
	/// cleared once the loop ends.
	/// </summary>
	private bool isNow;
	private Coroutine continueCountDownRoutine;
	private Coroutine superBulletRoutine;

	/// <summary>
	/// The pool must be fetched before any bomb is spawned, and the waits are cached from the
	/// inspector values, so later changes to showItemtime or fewtimes have no effect.
	/// </summary>
	private void Start(){

		_poolManager = PoolManager.Pools ["myPool"];
		waitItemShow = new WaitForSeconds (showItemtime);
		fewtime = new WaitForSeconds (fewtimes);
		initBoom ();
		initPlayerLifeUI ();
		initHighScoreLabel();
		if (null != BGM) {
			SoundManager.instance.PlayBGM(BGM);
		}
		initInterstitialAD ();
		initSmartBanner ();
	}

	private void initHighScoreLabel(){
		// The label shows the larger of the stored top score and the current running total.
		highscore = Singleton<GameDataSingleton> .Instance.getTopHightScoreByDifficult (Singleton<GameDataSingleton> .Instance.getCurrentDifficult ());
		CurrentScore.text = Singleton<GameDataSingleton> .Instance.getTotalScore ().ToString ();
		if (highscore < Singleton<GameDataSingleton>.Instance.getTotalScore ()) {
			HighScore.text = Singleton<GameDataSingleton>.Instance.getTotalScore ().ToString();
		} else {
			HighScore.text = highscore.ToString();
		}
	}

	private void initSmartBanner(){
		// A banner ID of 0 means no banner exists yet, so a smart banner is created with
		// ShowOnLoad off; it stays hidden until pause, win or loss calls Show. Otherwise the
		// existing banner is looked up and hidden.
		if (Singleton<GameDataSingleton>.Instance.getBannerID () == 0) {
			banner2 = GoogleMobileAd.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
			banner2.OnLoadedAction += OnBannerLoadedAction;
			banner2.ShowOnLoad = false;
		} else {
			banner2 = GoogleMobileAd.GetBanner(Singleton<GameDataSingleton>.Instance.getBannerID());
			banner2.Hide();
		}

	}
	
	private void OnBannerLoadedAction( GoogleMobileAdBanner banner )
	{
		// The handler unsubscribes itself, so it runs only for the first load.
		banner.OnLoadedAction -= OnBannerLoadedAction;
	}

	/// <summary>
	/// Subscribed to SettingUIController.settingHand in OnEnable; it uses the same anchor mapping
	/// as OnEnable.
	/// </summary>
	public void SettingHand(int rightlefthand){
		//0 left 1 right;
		if (rightlefthand == 0) {
			BombButton.transform.position = LeftRightHand[0].transform.position;
			SuperBulletProgress.transform.position = LeftRightHand [1].transform.position;
		} else {
			BombButton.transform.position = LeftRightHand[2].transform.position;
			SuperBulletProgress.transform.position = LeftRightHand [3].transform.position;
		}
	}

	private void OnEnable(){
		SettingUIController.settingHand += SettingHand;
		// Applies the stored hand preference immediately, so the layout is right before any
		// settings event fires.
		if (Singleton<GameDataSingleton> .Instance.getLeftRightHand () == 0) {
			BombButton.transform.position = LeftRightHand[0].transform.position;
			SuperBulletProgress.transform.position = LeftRightHand [1].transform.position;
		} else {
			BombButton.transform.position = LeftRightHand[2].transform.position;
			SuperBulletProgress.transform.position = LeftRightHand [3].transform.position;
		}
	}

	private void OnDisable(){
		// Removes both handlers that this class subscribed, so a disabled controller no longer
		// receives them.
		SettingUIController.settingHand -= SettingHand;
		GoogleMobileAd.OnInterstitialClosed -= OnInterstitialCloseListener;
	}

	private void initInterstitialAD(){
		GoogleMobileAd.StartInterstitialAd ();
		GoogleMobileAd.LoadInterstitialAd ();
		// After each close, the handler starts and loads a new interstitial so one can be ready
		// for the next show.
		GoogleMobileAd.OnInterstitialClosed += OnInterstitialCloseListener;
	}

	private void OnInterstitialCloseListener(){
		GoogleMobileAd.StartInterstitialAd ();
		GoogleMobileAd.LoadInterstitialAd ();
	}

	//点击暂停按钮
	public void pauseGame(){
		// Pausing only works while the player is alive; timeScale 0 also freezes the scaled-time
		// coroutines here, such as the gauge and the countdown.
		if (playerController.CurrentPlayerStates == PlayerStates.Alive) {
			SoundManager.instance.PlayOtherEfx (Button);
			if (!PausePanel.gameObject.activeSelf) {
				PauseButton.SetActive (false);
				ResumeButton.SetActive (true);
				Time.timeScale = 0.0f;
				PausePanel.gameObject.SetActive (true);
				if (null != banner2) {
					banner2.Show ();
				}
				if (GoogleMobileAd.IsInterstitialReady) {
					GoogleMobileAd.ShowInterstitialAd();
				}
			}
		}
	}

	//点击继续按钮
	public void resumeGame(){
		SoundManager.instance.PlayOtherEfx (Button);
		if (PausePanel.gameObject.activeSelf) {
			PauseButton.SetActive(true);
			ResumeButton.SetActive(false);
			Time.timeScale = 1.0f;
			PausePanel.gameObject.SetActive(false);
			if (null != banner2) {
				banner2.Hide();
			}
		}
	}

	//点击设置按钮
	public void SettingGame(){
		SoundManager.instance.PlayOtherEfx (Button);
		if (!SettingPanel.activeSelf) {
			SettingPanel.SetActive(true);
		}
	}
	//点击设置关闭按钮
	public void closeSetting(){
		SoundManager.instance.PlayOtherEfx (Button);
		if (SettingPanel.activeSelf) {
			SettingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Disables the player's collider and firing so nothing happens to the player during the
	/// three-second delay before playerMoveToWin.
	/// </summary>
	public void showWinPanel(){
		playerController.collider.enabled = false;
		bulletController.stopShot ();
		GoogleAnalytics.Client.SendEventHit("WinCallback","GameWin","Level" + SceneManager.GetActiveScene().name,1,true);
		Invoke ("playerMoveToWin", 3f);
	}

	private void playerMoveToWin(){
		// Locks input and levels the plane, then tweens the player to ScreenEnd over 2 seconds;
		// showWin runs when the tween completes.
		playerController.CurrentPlayerStates = PlayerStates.CanNotMove;
		playerController.playerPlane.rotation = Quaternion.Euler (0, 0, 0);
		SoundManager.instance.PlayOtherEfx (winclip);
		gameDataManager.getPlayerInstance().DOMove (ScreenEnd.position, 2, false).OnComplete(showWin);
	}

	public void showWin(){
		if (!WinPanel.activeSelf) {
			WinPanel.SetActive(true);
		}
		if (null != banner2) {
			banner2.Show();
		}
		// Scene names must parse as level numbers. Level 8's high score is recorded by GotoNextScene,
		// after the tally.
		// Unlocks the next level for the current difficulty, e.g. finishing scene 3 stores 4.
		Singleton<GameDataSingleton>.Instance.setLevelData (Singleton<GameDataSingleton>.Instance.getCurrentDifficult (), int.Parse(SceneManager.GetActiveScene().name) + 1);

		// Clearing scene 8 on Easy sets plane selector stage 1, and on Normal sets difficulty and
		// plane selector stage 2; other difficulties change nothing here.
		if (Singleton<GameDataSingleton>.Instance.getCurrentDifficult () == Level_Difficult.Easy) {
			if (int.Parse(SceneManager.GetActiveScene().name) == 8) {
				Singleton<GameDataSingleton>.Instance.setPlaneSelectorStage (1);
			}
		}
		if (Singleton<GameDataSingleton>.Instance.getCurrentDifficult () == Level_Difficult.Normal) {
			if (int.Parse(SceneManager.GetActiveScene().name) == 8){
				Singleton<GameDataSingleton>.Instance.setDifficultyStage(2);
				Singleton<GameDataSingleton>.Instance.setPlaneSelectorStage(2);
			}
		}

	}

	public void showWinItems(){
		// Each subtotal is count × per-item score, e.g. 3 lives × a LifeScore of 1000 = 3000.
		lifeSc = Singleton<GameDataSingleton>.Instance.getPlayerLife () * gameDataManager.LifeScore;
		BombSc = Singleton<GameDataSingleton>.Instance.getBombCount() * gameDataManager.BombScore;
		BulletSc = gameDataManager.getSuppleCount (SupplyType.Bullet) * gameDataManager.BulletScore;
		Gem1Sc = gameDataManager.getSuppleCount (SupplyType.Gem1) * gameDataManager.Gem1Score;
		Gem2Sc = gameDataManager.getSuppleCount (SupplyType.Gem2) * gameDataManager.Gem2Score;
		Gem3Sc = gameDataManager.getSuppleCount (SupplyType.Gem3) * gameDataManager.Gem3Score;
		allScore = lifeSc + BombSc + BulletSc + Gem1Sc + Gem2Sc + Gem3Sc;
		WinitemsLabel [0].text = lifeSc.ToString ();
		WinitemsLabel [1].text = BombSc.ToString ();
		WinitemsLabel [2].text = BulletSc.ToString ();
		WinitemsLabel [3].text = Gem1Sc.ToString ();
		WinitemsLabel [4].text = Gem2Sc.ToString ();
		WinitemsLabel [5].text = Gem3Sc.ToString ();
		WinitemsLabel [6].text = allScore.ToString ();
		StartCoroutine (showWinItem ());
	}

	IEnumerator showWinItem(){
		// Reveals every item except the last, showItemtime apart; the last one is kept for after
		// the tally.
		for(int i = 0 ; i < Winitems.Length - 1 ; i++){
			SoundManager.instance.PlayOtherEfx(winitemclip);
			Winitems[i].SetActive(true);
			yield return waitItemShow;
		}
		yield return new WaitForSeconds (0.5f);
		int presub = 0;
		SoundManager.instance.PlayPlayerEfx (totalScore, true);
		// Moves allScore into the stored total in chunks from CountPersub every 0.01 s, and the
		// final chunk adds only the remainder. For example, 250 goes as 100, 100, then 50.
		while (allScore > 0) {
			presub = CountPersub(allScore);
			if(allScore - presub <= 0){
				Singleton<GameDataSingleton>.Instance.AddScore(allScore);
				allScore = 0;
			}else{
				Singleton<GameDataSingleton>.Instance.AddScore(presub);
				allScore -= presub;
			}
			WinitemsLabel [6].text = allScore.ToString ();
			CurrentScore.text = Singleton<GameDataSingleton>.Instance.getTotalScore().ToString();
			yield return new WaitForSeconds(0.01f);
		}
		SoundManager.instance.PlayPlayerEfx (null, false);
		yield return new WaitForSeconds (1f);
		// The last item appears only after the tally has finished.
		Winitems [Winitems.Length - 1].SetActive (true);
	}

	//win to next scene
	public void GotoNextScene(){
		int levelNum = int.Parse (SceneManager.GetActiveScene ().name);
		// Even level numbers show an interstitial if one is ready.
		if (levelNum % 2 == 0) {
			if (GoogleMobileAd.IsInterstitialReady) {
				GoogleMobileAd.ShowInterstitialAd ();
			}
		}



		// Below level 8, currentLevel is set to the next level; otherwise it becomes "9" and a
		// score entry is saved with a "start-end" level range (e.g. "1-8") and a year.month.day
		// date without zero padding.
		if (levelNum < 8) {
			Singleton<GameDataSingleton>.Instance.currentLevel = (levelNum + 1).ToString();
			// Time scale carries across scene loads, so it is reset before leaving.
			Time.timeScale = 1f;
			SceneManager.LoadScene("AsynclLoadScenes");
		} else {
			Singleton<GameDataSingleton>.Instance.currentLevel = "9";
			Time.timeScale = 1f;
			Singleton<GameDataSingleton>.Instance.lastSceneName = "GameLose";
			HightScore hs = new HightScore();	
			hs.score = Singleton<GameDataSingleton>.Instance.getTotalScore();
			hs.leveltolevel = Singleton<GameDataSingleton>.Instance.getIntoLevelNum() + "-" + SceneManager.GetActiveScene().name;
			hs.date = DateTime.Today.Year + "."  + DateTime.Today.Month + "." + DateTime.Today.Day;
			Singleton<GameDataSingleton>.Instance.setHighScoreByDifficult (Singleton<GameDataSingleton>.Instance.getCurrentDifficult(),hs);
			SceneManager.LoadScene("AsynclLoadScenes");
		}
	}

	/// <summary>
	/// The chunk size depends on the remainder: 150000 gives 10000, 50000 gives 1000, and exactly
	/// 10000 gives 100, since the comparisons are strict.
	/// </summary>
	private int CountPersub(int result){
		if (result > 100000) {
			return 10000;
		} else if (result > 10000) {
			return 1000;
		} else {
			return 100;
		}
	}

	private void backToSelectMenu(){
		SoundManager.instance.PlayOtherEfx (Button);
		Singleton<GameDataSingleton>.Instance.lastSceneName = "GameScene";
		Time.timeScale = 1f;
		SceneManager.LoadScene ("MainMenu");
	}

	public void showContinueConfirm(){
		playerController.CurrentPlayerStates = PlayerStates.CanNotMove;
		GoogleAnalytics.Client.SendEventHit("LoseCallback","GameLose","Level" + SceneManager.GetActiveScene().name,1,true);
		if (GoogleMobileAd.IsInterstitialReady) {
			GoogleMobileAd.ShowInterstitialAd();
		}
		if (null != banner2) {
			banner2.Show ();
		}
		// With 0 continues left, the game ends at once; with 1 or 2, that many markers show and
		// the countdown starts; other values leave only the ads and locked input. The activeSelf
		// guard stops a second countdown from starting.
		switch (Singleton<GameDataSingleton>.Instance.getContinueTimes ()) {
		case 0:
			showGameOver ();
			break;
		case 1:
			ContinueTimes [0].SetActive (true);
			ContinueTimes [1].SetActive (false);
			if (!ConfinueConfirm.activeSelf) {
				ConfinueConfirm.SetActive (true);
				continueCountDownRoutine = StartCoroutine(ContinueCountDown());
			}
			break;
		case 2:
			ContinueTimes [0].SetActive (true);
			ContinueTimes [1].SetActive (true);
			if (!ConfinueConfirm.activeSelf) {
				ConfinueConfirm.SetActive (true);
				continueCountDownRoutine = StartCoroutine(ContinueCountDown());
			}
			break;
		}
	}

	/// <summary>
	/// Waits 1 s, then shows 9 down to 0 once per second, about 11 s in all on scaled time; game
	/// over follows unless a continue button set isContinue.
	/// </summary>
	IEnumerator ContinueCountDown(){
		int time = 10;
		isContinue = false;
		yield return new WaitForSeconds (1f);
		while (time > 0) {
			time--;
			timedownLabel.text = time.ToString();
			yield return new WaitForSeconds(1f);
		}
		if (!isContinue) {
			showGameOver();
		}
	}


	//boss warning start
	public void showWarning(){
		StartCoroutine (WarningAnimation ());
	}

	/// <summary>
	/// After 1 s, shows the warning and replays its sound every clip length for 2 s, then hides it
	/// and stops the repeat.
	/// </summary>
	IEnumerator WarningAnimation(){
		yield return new WaitForSeconds (1f);
		WarningAnimaition.SetActive (true);
		InvokeRepeating ("playWarning", 0f, Warning.length);
		yield return new WaitForSeconds (2f);
		WarningAnimaition.SetActive (false);
		CancelInvoke ("playWarning");
	}
	

	private void playWarning(){
		SoundManager.instance.PlayOtherEfx (Warning);
	}

	public void showGameOver() {
		// Reached when the countdown expires or no continues remain.
		if (ConfinueConfirm.activeSelf) {
			ConfinueConfirm.SetActive (false);
		}
		if (!GameOverPanel.activeSelf) {
			GameOverPanel.SetActive (true);
		}
	}

	public void showRewardedAd(){
		// If no rewarded video is ready, the player still gets a full respawn.
		if (Advertisement.IsReady("rewardedVideoZone"))
		{
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show("rewardedVideoZone", options);
			GoogleAnalytics.Client.SendEventHit("RewardedVideo","Watch And Loaded","Level" + SceneManager.GetActiveScene().name,1,true);
		}else{
			GoogleAnalytics.Client.SendEventHit("RewardedVideo","Watch But not Loaded","Level" + SceneManager.GetActiveScene().name,1,true);
			ContinueRespawnPlayer();
		}
	}

	void HandleShowResult (ShowResult result)
	{
		// A finished video restores full lives; a skipped or failed one grants a single life.
		switch (result)
		{
		case ShowResult.Finished:
			ContinueRespawnPlayer();
			break;
		case ShowResult.Skipped:
			ContinueRespawnPlayerOneLife();
			break;
		case ShowResult.Failed:
			ContinueRespawnPlayerOneLife();
			break;
		}
	}


	public void ClickYesContinue(){
		if (ConfinueConfirm.activeSelf) {
			ConfinueConfirm.SetActive(false);
		}
		if (null != banner2) {
			banner2.Hide ();
		}
		GoogleAnalytics.Client.SendEventHit("ContinueGame","YesContinue","Level" + SceneManager.GetActiveScene().name,1,true);
		// Uses up a continue, and flags and stops the countdown before the ad, so the countdown
		// cannot end the game while the ad plays.
		Singleton<GameDataSingleton>.Instance.reduceContinueTimes ();
		isContinue = true;
		if (null != continueCountDownRoutine) {
			StopCoroutine (continueCountDownRoutine);
		}
		showRewardedAd ();
	}

	public void ClickYesContinueButOne(){
		if (ConfinueConfirm.activeSelf) {
			ConfinueConfirm.SetActive(false);
		}
		if (null != banner2) {
			banner2.Hide ();
		}
		GoogleAnalytics.Client.SendEventHit("RewardedVideo","Not Watch","Level" + SceneManager.GetActiveScene().name,1,true);
		// Same as ClickYesContinue without an ad; the respawn adds only one life.
		Singleton<GameDataSingleton>.Instance.reduceContinueTimes ();
		isContinue = true;
		if (null != continueCountDownRoutine) {
			StopCoroutine (continueCountDownRoutine);
		}
		ContinueRespawnPlayerOneLife ();
	}


	public void ContinueRespawnPlayer(){
		// Resets lives, respawns the player if one exists, and redraws the icons; initPlayerLifeUI
		// only switches icons on.
		Singleton<GameDataSingleton>.Instance.resetPlayerLife ();
		if (null != playerKillable) {
			playerKillable.ReSpawnPlayer ();
		}
		initPlayerLifeUI ();
	}

	public void ContinueRespawnPlayerOneLife(){
		Singleton<GameDataSingleton>.Instance.addPlayerLife ();
		if (null != playerKillable) {
			playerKillable.ReSpawnPlayer ();
		}
		initPlayerLifeUI ();
	}

	public void NoContinue(){
		GoogleAnalytics.Client.SendEventHit("ContinueGame","NoContinue","Level" + SceneManager.GetActiveScene().name,1,true);
		// Saves a score entry in the same format as GotoNextScene before returning to the main
		// menu.
		HightScore hs = new HightScore();	
		hs.score = Singleton<GameDataSingleton>.Instance.getTotalScore();
		hs.leveltolevel = Singleton<GameDataSingleton>.Instance.getIntoLevelNum() + "-" + SceneManager.GetActiveScene().name;
		hs.date = DateTime.Today.Year + "."  + DateTime.Today.Month + "." + DateTime.Today.Day;
		Singleton<GameDataSingleton>.Instance.setHighScoreByDifficult (Singleton<GameDataSingleton>.Instance.getCurrentDifficult(),hs);
		Singleton<GameDataSingleton>.Instance.lastSceneName = "GameLose";
		Time.timeScale = 1f;
		SceneManager.LoadScene ("MainMenu");
	}

	public void closeSettingPanel(){
		if (SettingPanel.activeSelf) {
			SettingPanel.SetActive(false);
		}
	}

	public void startSuperBullet(){
		// The handle is kept so resetSuperBulletTiming can stop this fill.
		superBulletRoutine = StartCoroutine (startSuperBulletTiming ());
	}

	IEnumerator startSuperBulletTiming(){
		// The check and the flag mean only one fill loop runs; clearing isFilling from outside
		// ends the loop early without showing the button.
		if (!isFilling) {
			isFilling = true;
			// Each pass waits fewtimes seconds unless isNow is set, then adds one step; the button
			// appears only if the gauge reached 1.
			while (SuperBulletProgress.fillAmount < 1f && isFilling) {
				if(!isNow){
				yield return fewtime;
				}
				SuperBulletProgress.fillAmount += 1f / SuperBulletCd * fewtimes;
			}
			isNow = false;
			if (SuperBulletProgress.fillAmount >= 1f) {
				SuperBulletButton.SetActive (true);
			}
		}
	}



	/// <summary>
	/// Stops the stored fill routine, empties the gauge and hides the button.
	/// </summary>
	public void resetSuperBulletTiming(){
		if (null != superBulletRoutine) {
			StopCoroutine (superBulletRoutine);
		}
		isFilling = false;
		SuperBulletProgress.fillAmount = 0f;
		SuperBulletButton.SetActive (false);
	}

	public void closeSuperButton(){
		SuperBulletButton.SetActive (false);
	}
	public void shotSuperBullet(){
		bulletController.ShotSuperBulletByType ();
		closeSuperButton ();
		StartCoroutine (shotSuperBulletTiming ());

	}

	/// <summary>
	/// A completed fill leaves isFilling true, so the drain starts at once. While isFilling is
	/// false, the else branch refills the gauge to 1 without yielding, all in one frame, before
	/// draining resumes. Once the gauge is empty, the super bullet ends and a new fill starts.
	/// </summary>
	IEnumerator shotSuperBulletTiming(){
		while (SuperBulletProgress.fillAmount > 0f) {
			if(isFilling){
				yield return fewtime;
				SuperBulletProgress.fillAmount -= 1f / SuperBullettime * (fewtimes * 2);
			}else{
				if(SuperBulletProgress.fillAmount < 1f){
					SuperBulletProgress.fillAmount += 1f / SuperBullettime * fewtimes;
				}else{
					isFilling = true;
				}
			}

		}
		bulletController.FinishSuperBulletByType ();
		isFilling = false;
		startSuperBullet ();
	}

	public void FillSuperBulletToFull(){
		// In the drain loop, this tops the gauge back up to full; during a fill, it ends the fill
		// loop.
		isFilling = false;
	}

	public void FillSuperBulletNow(){
		isNow = true;
	}



	public void initBoom(){
		// The button is enabled only when bombs remain; icon i is active exactly when i is less
		// than the bomb count.
		if (Singleton<GameDataSingleton>.Instance.getBombCount () <= 0) {
			BombButton.isEnabled = false;
		} else {
			BombButton.isEnabled = true;
		}

		for (int i = 0; i < Bomb.Length ; i++) { 
			if(i < Singleton<GameDataSingleton>.Instance.getBombCount()){
				Bomb[i].gameObject.SetActive(true);
			}else{
				Bomb[i].gameObject.SetActive(false);
			}
		}
	}

	private void initPlayerLifeUI(){
		string imgName = string.Empty;
		// Shows life−1 icons using the selected plane's sprite, e.g. 3 lives switches on icons 0
		// and 1; higher icons are left unchanged.
		for (int i = 0; i < Singleton<GameDataSingleton>.Instance.getPlayerLife() - 1 ; i++) {
			switch(Singleton<GameDataSingleton>.Instance.getSelectPlayerType()){
			case PlayerType.PlayerPlane1:
				imgName = "plane1";
				break;
			case PlayerType.PlayerPlane2:
				imgName = "plane2";
				break;
			case PlayerType.PlayerPlane3:
				imgName = "plane3";
				break;
			default:
				imgName = "plane1";
				break;
			}
			LifeGroup[i].spriteName = imgName;
			LifeGroup[i].gameObject.SetActive(true);
		}
	}

	public void reducePlayerLifeUI(){
		// Hides the icon at index life−1, e.g. with 2 lives it hides LifeGroup[1].
		if (Singleton<GameDataSingleton>.Instance.getPlayerLife () > 0) {
			LifeGroup [Singleton<GameDataSingleton>.Instance.getPlayerLife () - 1].gameObject.SetActive (false);
		}
	}

	public void AddPlayerLife(){
		Singleton<GameDataSingleton> .Instance.addPlayerLife ();
		string imgName = string.Empty;
		switch(Singleton<GameDataSingleton>.Instance.getSelectPlayerType()){
		case PlayerType.PlayerPlane1:
			imgName = "plane1";
			break;
		case PlayerType.PlayerPlane2:
			imgName = "plane2";
			break;
		case PlayerType.PlayerPlane3:
			imgName = "plane3";
			break;
		default:
			imgName = "plane1";
			break;
		}
		// After the increment, the icon at index life−2 is shown, e.g. reaching 3 lives shows
		// LifeGroup[1].
		if (Singleton<GameDataSingleton>.Instance.getPlayerLife() >= 2) {
			LifeGroup[Singleton<GameDataSingleton>.Instance.getPlayerLife () - 2].spriteName = imgName;
			LifeGroup[Singleton<GameDataSingleton>.Instance.getPlayerLife () - 2].gameObject.SetActive(true);
		}
	}


	public void ShootBoom(){
		// Does nothing while no player instance exists; afterwards, the button state is refreshed
		// from the bomb count.
		if (null == playerController) {
			return;
		}
		if (!isUsingBomb && Singleton<GameDataSingleton>.Instance.getBombCount() > 0) {
			isUsingBomb = true;
			doBoom ();
		}
		if (Singleton<GameDataSingleton>.Instance.getBombCount () <= 0) {
			BombButton.isEnabled = false;
		} else {
			BombButton.isEnabled = true;
		}
	}

	public void AddBomb(){
		// Bombs are capped at 6; the new bomb's icon index is the new count − 1.
		if (Singleton<GameDataSingleton>.Instance.getBombCount () < 6) {
			Singleton<GameDataSingleton>.Instance.addBombCount ();
			BombButton.isEnabled = true;
			Bomb[Singleton<GameDataSingleton>.Instance.getBombCount () - 1].SetActive(true);
		}
	}


	private void doBoom(){
		// The count is reduced first, so the new count is the index of the icon to hide, e.g.
		// going from 3 to 2 hides Bomb[2]. The bomb is spawned from the pool at the prefab's own
		// position.
		Singleton<GameDataSingleton>.Instance.reduceBombCount ();
		playerController.showShield ();
		Bomb [Singleton<GameDataSingleton>.Instance.getBombCount ()].gameObject.SetActive (false);
		_poolManager.Spawn(bulletController.BombPrefab, bulletController.BombPrefab.position, bulletController.BombPrefab.rotation);
	}


	public void changeScoreLabel(int score){
		// The high-score label follows the score only after it passes the cached highscore.
		if (highscore < score) {
			HighScore.text = score.ToString();
		}
		CurrentScore.text = score.ToString();
	}


	public void ExitGame(){
		Time.timeScale = 1f;
		SoundManager.instance.PlayOtherEfx (Button);
		Singleton<GameDataSingleton> .Instance.resetBullet ();
		// Shows the banner only if it is not already on screen.
		if (null != banner2 && !banner2.IsOnScreen) {
			banner2.Show ();
		}
		GoogleAnalytics.Client.SendEventHit("ExitGame","ExitGame","Level" + SceneManager.GetActiveScene().name,1,true);
		Singleton<GameDataSingleton>.Instance.lastSceneName = "GameScene";
		Time.timeScale = 1f;
		SceneManager.LoadScene ("MainMenu");
	}

	public void Debug_UpgradeBullet(){
		bulletController.Debug_UpgradeBullet ();
	}

	public void Debug_DegradeBullet(){
		bulletController.Debug_DegradeBullet ();
	}
	
	public void Debug_changeBullet(){
		bulletController.Debug_changeBullet ();
	}

	//FadeOut the culling area
	public void CullingBGFadeOut(){
		// TweenAlpha moves CullingBG to alpha 0.5 over 0.5 s here, and to alpha 0 in
		// CullingBGFadeIn.
		TweenAlpha.Begin (CullingBG, 0.5f, 0.5f);
	}
	//FadeIn the culling area
	public void CullingBGFadeIn(){
		TweenAlpha.Begin (CullingBG, 0.5f, 0f);
	}

	/// <summary>
	/// Each of the three properties fetches its component from the player instance once and caches
	/// it, returning null while no player exists. A destroyed Unity object compares equal to null,
	/// so a replaced player is fetched again.
	/// </summary>
	private Plane1BulletController bulletController{
		get{
			if(null == pbc){
				Transform tmp = gameDataManager.getPlayerInstance();
				if(null != tmp){
					pbc = tmp.GetComponent<Plane1BulletController>();
				}else{
					return null;
				}
			}
			return pbc;
		}
	}

	private PlayerKillable playerKillable{
		get{
			if(null == pk){
				Transform tmp = gameDataManager.getPlayerInstance();
				if(null != tmp){
					pk = tmp.GetComponent<PlayerKillable>();
				}else{
					return null;
				}
			}
			return pk;
		}
	}

	private PlayerController playerController{
		get{
			if(null == pc){
				Transform tmp = gameDataManager.getPlayerInstance();
				if(null != tmp){
					pc = tmp.GetComponent<PlayerController>();
				}else{
					return null;
				}
			}
			return pc;
		}
	}
}
