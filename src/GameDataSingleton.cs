/*
 * Keeps game-wide state in one singleton, split between values saved to PlayerPrefs (volumes,
 * difficulty, plane selector, toggles, handedness, unlocked levels, leaderboards) and per-run
 * values held only in fields (score, lives, bombs, continues, bullet type and level). Awake seeds
 * lives and bombs from the defaults, loads the three leaderboards from PlayerPrefs and reads the
 * saved volumes. Each leaderboard is a list whose positions match its PlayerPrefs keys, so
 * setHighScoreByDifficult can overwrite one slot in memory and rewrite only that key.
 * resetPlayScenesData restores score, lives, bombs and continues together for a fresh run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One leaderboard entry, saved as a single comma-joined string by ConvertHighScoreToString and
/// split back into these three fields by initHightScore.
/// </summary>
public class HightScore
{
    public int score;
    public string leveltolevel;
    public string date;


}

public class GameDataSingleton : Singleton<GameDataSingleton>
{

    public List<GameObject> UIPageList;


    public string currentLevel;
    public string lastSceneName;

    /// <summary>
    /// Upper bound checked by setLevelData; a level number above 8 is never saved.
    /// </summary>
    private int maxLevel = 8;

    //玩家飛機類型
    private PlayerType SelectPlayerType;

    //子彈型態
    private Bullet_type SelectBulletType;
    /// <summary>
    /// The bullet type returned by getSelectBulletType; resetBullet copies SelectBulletType back
    /// into it.
    /// </summary>
    private Bullet_type CurrentBulletType;

    //預設生命值 炸彈數量
    private int DefaultPlayerLife = 4;
    private int DefaultBombCount = 4;


    //生命值 炸彈數量
    private int playerLife;
    private int BombCount;

    //繼續次數
    private int Continuetimes;

    //進入關卡編號
    private int intoLevelNum;



    //困難度
    private Level_Difficult current_Difficult;



    //最高分
    private List<HightScore> easyhightscore = new List<HightScore>();
    private List<HightScore> normalhightscore = new List<HightScore>();
    private List<HightScore> hardhightscore = new List<HightScore>();



    //目前分數
    private int TotalScore;

    //背景音效
    private float musicVolume;
    private float EfxVolume;

    //Bullet 等級 0-5 最高5
    private int bulletLevel;


    private int bannerid;


    /// <summary>
    /// initHightScore appends to the lists instead of replacing them, so it runs once here; a
    /// second call would add another 12 entries to each list.
    /// </summary>
    void Awake()
    {
        playerLife = DefaultPlayerLife;
        BombCount = DefaultBombCount;

        initHightScore();

        //背景音效讀取
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
        EfxVolume = PlayerPrefs.GetFloat("EfxVolume", 1f);

    }



    public void setBannerID(int id)
    {
        bannerid = id;
    }

    public int getBannerID()
    {
        return bannerid;
    }

    //背景音效 存讀
    public float getMusicVolume()
    {
        return musicVolume;
    }
    public void setMusicVolume(float volume)
    {
        musicVolume = volume;
        PlayerPrefs.SetFloat("musicVolume", volume);
    }

    public float getEfxVolume()
    {
        return EfxVolume;
    }
    public void setEfxVolume(float volume)
    {
        EfxVolume = volume;
        PlayerPrefs.SetFloat("EfxVolume", volume);
    }

    //難易度
    public void setDifficultyStage(int difficulty)
    {
        // Only values above 2 are clamped, so 5 is stored as 2 while lower values are stored as
        // given; getDifficultyStage reads 1 when nothing has been saved.
        if (difficulty >= 2)
        {
            difficulty = 2;
        }


        PlayerPrefs.SetInt("difficulty", difficulty);
    }

    public int getDifficultyStage()
    {
        return PlayerPrefs.GetInt("difficulty", 1);
    }


    public int getPlaneSeletorStage()
    {
        return PlayerPrefs.GetInt("PlaneSelector", 0);
    }

    public void setPlaneSelectorStage(int planeselector)
    {
        if (planeselector >= 2)
        {
            planeselector = 2;
        }

        PlayerPrefs.SetInt("PlaneSelector", planeselector);

    }


    //取得總分
    public int getTotalScore()
    {
        return TotalScore;
    }

    //加上總分
    public void AddScore(int score)
    {
        TotalScore += score;
    }

    //重設遊戲
    public void resetPlayScenesData()
    {
        TotalScore = 0;
        playerLife = DefaultPlayerLife;
        BombCount = DefaultBombCount;
        // Continues are set to 2 here as in restartContinueTimes; before either runs,
        // Continuetimes keeps its default of 0.
        Continuetimes = 2;
    }



    //讀取最高分 
    public void initHightScore()
    {

        // Reads keys easyscore0 to easyscore11; an unsaved key falls back to the default string,
        // whose first field parses to a score of 0. The first field must parse as an int, and a
        // stored string with fewer than three comma-separated fields makes the indexing throw.
        for (int i = 0; i < 12; i++)
        {
            string[] a = PlayerPrefs.GetString("easyscore" + i, "0,0-0,69.12.31").Split(',');
            HightScore hs;
            hs = new HightScore();
            hs.score = int.Parse(a[0]);
            hs.leveltolevel = a[1];
            hs.date = a[2];
            easyhightscore.Add(hs);

        }
        for (int j = 0; j < 12; j++)
        {
            string[] b = PlayerPrefs.GetString("normalscore" + j, "0,0-0,69.12.31").Split(',');

            HightScore hs;
            hs = new HightScore();
            hs.score = int.Parse(b[0]);
            hs.leveltolevel = b[1];
            hs.date = b[2];
            normalhightscore.Add(hs);

        }

        for (int k = 0; k < 12; k++)
        {
            string[] c = PlayerPrefs.GetString("hardscore" + k, "0,0-0,69.12.31").Split(',');
            HightScore hs;
            hs = new HightScore();
            hs.score = int.Parse(c[0]);
            hs.leveltolevel = c[1];
            hs.date = c[2];
            hardhightscore.Add(hs);

        }


    }

    //取得該難易度排行榜
    public List<HightScore> getHighScoreByDifficult(Level_Difficult dif)
    {
        // Returns the stored list itself, so changes made by the caller change the leaderboard; an
        // unlisted difficulty gets the easy list.
        switch (dif)
        {
            case Level_Difficult.Easy:
                return easyhightscore;
            case Level_Difficult.Normal:
                return normalhightscore;
            case Level_Difficult.Hard:
                return hardhightscore;
        }

        return easyhightscore;
    }

    //取得該難易度最高分數
    public int getTopHightScoreByDifficult(Level_Difficult dif)
    {
        // The lists are not kept sorted, so every entry is scanned; since top starts at 0, a list
        // holding only negative scores still yields 0.
        int top = 0;
        switch (dif)
        {
            case Level_Difficult.Easy:
                for (int i = 0; i < easyhightscore.Count; i++)
                {
                    if (top < easyhightscore[i].score)
                    {
                        top = easyhightscore[i].score;
                    }
                }
                return top;
            case Level_Difficult.Normal:
                for (int i = 0; i < normalhightscore.Count; i++)
                {
                    if (top < normalhightscore[i].score)
                    {
                        top = normalhightscore[i].score;
                    }
                }
                return top;
            case Level_Difficult.Hard:
                for (int i = 0; i < hardhightscore.Count; i++)
                {
                    if (top < hardhightscore[i].score)
                    {
                        top = hardhightscore[i].score;
                    }
                }
                return top;
        }
        return top;

    }

    //設定難易度排行榜
    public void setHighScoreByDifficult(Level_Difficult dif, HightScore currenthigh)
    {
        // Finds the lowest score, and because the test is >=, the last slot holding it. Example:
        // scores [5, 3, 3] give minscore 3 and index 2; a new score of 4 then replaces slot 2 and
        // is saved under easyscore2, leaving the others in place.
        int index = 0;
        int minscore = 0;
        switch (dif)
        {
            case Level_Difficult.Easy:

                for (int i = 0; i < easyhightscore.Count; i++)
                {
                    if (i == 0)
                        minscore = easyhightscore[i].score;

                    if (minscore >= easyhightscore[i].score)
                    {
                        minscore = easyhightscore[i].score;
                        index = i;
                    }
                }

                // A score equal to the current minimum is not entered. Writing only the key for
                // this index keeps list positions and PlayerPrefs keys matched without rewriting
                // the whole board.
                if (currenthigh.score > minscore)
                {
                    easyhightscore.RemoveAt(index);
                    easyhightscore.Insert(index, currenthigh);

                    PlayerPrefs.SetString("easyscore" + index, ConvertHighScoreToString(currenthigh));
                }

                break;

            case Level_Difficult.Normal:
                for (int i = 0; i < normalhightscore.Count; i++)
                {
                    if (i == 0)
                        minscore = normalhightscore[i].score;

                    if (minscore >= normalhightscore[i].score)
                    {
                        minscore = normalhightscore[i].score;
                        index = i;
                    }
                }

                if (currenthigh.score > minscore)
                {
                    normalhightscore.RemoveAt(index);
                    normalhightscore.Insert(index, currenthigh);


                    PlayerPrefs.SetString("normalscore" + index, ConvertHighScoreToString(currenthigh));
                }
                break;

            case Level_Difficult.Hard:

                for (int i = 0; i < hardhightscore.Count; i++)
                {
                    if (i == 0)
                        minscore = hardhightscore[i].score;

                    if (minscore >= hardhightscore[i].score)
                    {
                        minscore = hardhightscore[i].score;
                        index = i;
                    }
                }

                if (currenthigh.score > minscore)
                {
                    hardhightscore.RemoveAt(index);
                    hardhightscore.Insert(index, currenthigh);
                    PlayerPrefs.SetString("hardscore" + index, ConvertHighScoreToString(currenthigh));
                }
                break;



        }



    }

    //轉換遊戲分數資料
    public string ConvertHighScoreToString(HightScore high)
    {

        // Inverse of the parsing in initHightScore; a comma inside leveltolevel or date would
        // shift the fields when the entry is loaded again.
        return high.score + "," + high.leveltolevel + "," + high.date;
    }




    //教學開關   0: OFF   1:ON
    public void setTutorialToggle(bool toggle)
    {
        int value;
        if (toggle)
            value = 1;
        else
            value = 0;

        PlayerPrefs.SetInt("TutorialToggle", value);
    }

    public bool getTutorialToggle()
    {
        // The tutorial reads as on when never saved, while tilt control and auto bomb read as off;
        // any nonzero stored value counts as true.
        int toggle = PlayerPrefs.GetInt("TutorialToggle", 1);

        if (toggle == 0)
            return false;
        else
            return true;
    }


    //傾斜控制
    public void setTiltCtrlToggle(bool toggle)
    {
        int value;
        if (toggle)
            value = 1;
        else
            value = 0;

        PlayerPrefs.SetInt("TiltCtrlToggle", value);
    }

    public bool getTiltCtrlToggle()
    {
        int toggle = PlayerPrefs.GetInt("TiltCtrlToggle", 0);

        if (toggle == 0)
            return false;
        else
            return true;
    }



    //自動放炸彈
    public void setAutoBombToggle(bool toggle)
    {
        int value;
        if (toggle)
            value = 1;
        else
            value = 0;

        PlayerPrefs.SetInt("AutoBombToggle", value);
    }

    public bool getAutoBombToggle()
    {
        int toggle = PlayerPrefs.GetInt("AutoBombToggle", 0);

        if (toggle == 0)
            return false;
        else
            return true;
    }








    //玩家使用的飛機類型
    public void setSelectPlayerType(PlayerType playerType)
    {
        SelectPlayerType = playerType;
    }

    public PlayerType getSelectPlayerType()
    {
        return SelectPlayerType;
    }




    //初始子彈型態
    public void setSelectBulletType(Bullet_type bulletType)
    {
        // Both types are set, so SelectBulletType remembers the starting choice that resetBullet
        // later restores.
        CurrentBulletType = bulletType;
        SelectBulletType = bulletType;

    }

    //遊戲子彈型態
    public Bullet_type getSelectBulletType()
    {
        return CurrentBulletType;
    }



    //取得生命值
    public int getPlayerLife()
    {
        return playerLife;
    }

    //扣生命值
    public void reducePlayerLife()
    {
        // No lower bound is enforced here; repeated calls can take lives below zero, and the same
        // holds for the bomb and continue counters.
        playerLife--;
    }

    //加生命值
    public void addPlayerLife()
    {
        playerLife++;
    }

    //重設生命值
    public void resetPlayerLife()
    {
        playerLife = DefaultPlayerLife;
    }


    //取得炸彈數量
    public int getBombCount()
    {
        return BombCount;
    }

    //扣炸彈數量
    public void reduceBombCount()
    {
        BombCount--;
    }

    //加炸藥數量
    public void addBombCount()
    {
        BombCount++;
    }

    //重設炸藥數量
    public void resetBombCount()
    {
        BombCount = DefaultBombCount;
    }




    //取得關卡繼續次數
    public int getContinueTimes()
    {
        return Continuetimes;
    }

    //扣除繼續次數
    public void reduceContinueTimes()
    {
        Continuetimes--;
    }

    //重新計算繼續次數
    public void restartContinueTimes()
    {
        Continuetimes = 2;
    }


    public void setLevelData(Level_Difficult dif, int level)
    {
        switch (dif)
        {

            case Level_Difficult.Easy:
                // Levels above maxLevel are ignored, so the saved value for each difficulty stays
                // at most 8; getLevelData returns 1 when nothing has been saved.
                if (level <= maxLevel)
                {
                    PlayerPrefs.SetInt("EasyLevel", level);

                }

                break;

            case Level_Difficult.Normal:
                if (level <= maxLevel)
                {

                    PlayerPrefs.SetInt("NormalLevel", level);

                }
                break;
            case Level_Difficult.Hard:
                if (level <= maxLevel)
                {

                    PlayerPrefs.SetInt("HardLevel", level);

                }
                break;
        }
    }

    public int getLevelData(Level_Difficult dif)
    {
        switch (dif)
        {

            case Level_Difficult.Easy:
                return PlayerPrefs.GetInt("EasyLevel", 1);

            case Level_Difficult.Normal:
                return PlayerPrefs.GetInt("NormalLevel", 1);
            case Level_Difficult.Hard:
                return PlayerPrefs.GetInt("HardLevel", 1);
        }

        return 1;
    }

    //取得困難度
    public Level_Difficult getCurrentDifficult()
    {
        return current_Difficult;
    }
    //設定難易度
    public void setCurrentDifficult(Level_Difficult dif)
    {
        current_Difficult = dif;
    }

    //設定進入關卡編號
    public void setIntoLevelNum(int levelnum)
    {
        intoLevelNum = levelnum;
    }

    //取得進入關卡編號
    public int getIntoLevelNum()
    {
        return intoLevelNum;
    }

    //左右手
    public void setLeftRightHand(int leftright)
    {
        // Any value of 1 or more is stored as 1; getLeftRightHand reads 0 when nothing has been
        // saved.
        if (leftright >= 1)
        {
            leftright = 1;
        }


        PlayerPrefs.SetInt("LeftRightHand", leftright);
    }

    public int getLeftRightHand()
    {
        return PlayerPrefs.GetInt("LeftRightHand", 0);
    }


    //取得子彈等級
    public int getBulletLevel()
    {
        return bulletLevel;
    }

    //設定子彈等級
    public void setBulletLevel(int bulletLev)
    {
        // The value is stored as given, with no clamping to a range.
        bulletLevel = bulletLev;
    }

    //重設子彈等級
    public void resetBullet()
    {
        // Restores the run's bullet type to the one chosen through setSelectBulletType and drops
        // the bullet level back to 0.
        CurrentBulletType = SelectBulletType;

        bulletLevel = 0;
    }

    public string getRateLink()
    {
        return "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
    }

    public string getShareLink()
    {
        return "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
    }
}
