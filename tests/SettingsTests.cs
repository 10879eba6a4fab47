/*
 * Checks that GameDataSingleton saves its settings and high-score tables and reads them back when
 * it is built again, and that the main menu shows those tables. Reloaded destroys the singleton's
 * GameObject and asks for Instance again, so each value read after it comes from the saved store.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>GameDataSingleton's saved settings and the high-score tables.</summary>
public class SettingsTests
{
    static GameDataSingleton Reloaded()
    {
        // A new instance built after this must load its values from storage.
        Object.Destroy(GameDataSingleton.Instance.gameObject);
        return GameDataSingleton.Instance;
    }

    [Fact]
    public void SettingsAreSavedAndReadBackByTheNextRun()
    {
        World.Fresh();
        GameDataSingleton data = GameDataSingleton.Instance;
        // Fresh defaults: difficulty 1, tutorial on, auto bomb off.
        Assert.Equal(1, data.getDifficultyStage());
        Assert.True(data.getTutorialToggle());
        Assert.False(data.getAutoBombToggle());
        data.setMusicVolume(0.25f);
        data.setEfxVolume(0.5f);
        data.setDifficultyStage(5);
        data.setPlaneSelectorStage(3);
        data.setTutorialToggle(false);
        data.setTiltCtrlToggle(true);
        data.setAutoBombToggle(true);
        data.setLeftRightHand(7);
        data.setLevelData(Level_Difficult.Hard, 4);
        data.setLevelData(Level_Difficult.Hard, 9);

        data = Reloaded();
        Assert.Equal(0.25f, data.getMusicVolume());
        Assert.Equal(0.5f, data.getEfxVolume());
        // Out-of-range writes come back as 2 for difficulty (set 5), 2 for plane selector (set 3)
        // and 1 for hand (set 7), and writing 9 after 4 leaves Hard's level data at 4; Easy keeps
        // its default 1.
        Assert.Equal(2, data.getDifficultyStage());
        Assert.Equal(2, data.getPlaneSeletorStage());
        Assert.False(data.getTutorialToggle());
        Assert.True(data.getTiltCtrlToggle());
        Assert.True(data.getAutoBombToggle());
        Assert.Equal(1, data.getLeftRightHand());
        Assert.Equal(4, data.getLevelData(Level_Difficult.Hard));
        Assert.Equal(1, data.getLevelData(Level_Difficult.Easy));
    }

    [Fact]
    public void AHighScoreReplacesTheLowestEntryAndIsSaved()
    {
        World.Fresh();
        GameDataSingleton data = GameDataSingleton.Instance;
        // The Normal table holds twelve entries, 100 to 1200. A score of 50, below all of them, is
        // not kept, while 150 replaces the lowest entry, 100.
        for (int i = 1; i <= 12; i++)
            data.setHighScoreByDifficult(Level_Difficult.Normal, new HightScore { score = i * 100, leveltolevel = "1-" + i, date = "2026.1." + i });
        data.setHighScoreByDifficult(Level_Difficult.Normal, new HightScore { score = 50, leveltolevel = "1-1", date = "x" });
        data.setHighScoreByDifficult(Level_Difficult.Normal, new HightScore { score = 150, leveltolevel = "2-3", date = "2026.2.1" });

        data = Reloaded();
        var scores = data.getHighScoreByDifficult(Level_Difficult.Normal).Select(h => h.score).OrderBy(s => s).ToArray();
        Assert.Equal(new[] { 150, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 }, scores);
        Assert.Contains(data.getHighScoreByDifficult(Level_Difficult.Normal), h => h.leveltolevel == "2-3" && h.date == "2026.2.1");
        Assert.Equal(1200, data.getTopHightScoreByDifficult(Level_Difficult.Normal));
        // An empty table's top score reads 0.
        Assert.Equal(0, data.getTopHightScoreByDifficult(Level_Difficult.Easy));
    }

    [Fact]
    public void TheMainMenuShowsEachTableHighestFirst()
    {
        World.Fresh();
        // Entries are saved as comma-separated score, level and date under keys built from the
        // difficulty name and a slot number.
        PlayerPrefs.SetString("easyscore3", "300,1-3,2026.1.3");
        PlayerPrefs.SetString("easyscore9", "900,1-8,2026.1.9");
        PlayerPrefs.SetString("hardscore0", "40,1-1,2026.1.1");
        SceneManager.LoadScene("MainMenu");
        Engine.Tick();

        HighScoreUIController easy = Scenes.menu.panels[0], hard = Scenes.menu.panels[2];
        // Panels 0, 1 and 2 are Easy, Normal and Hard; entries show highest first, whatever slot
        // they were saved in, and empty rows show "0".
        Assert.Equal(new[] { "900", "300", "0" }, easy.scoreLabel.Take(3).Select(l => l.text));
        Assert.Equal("1-8", easy.levelLabel[0].text);
        Assert.Equal("2026.1.9", easy.DateLabel[0].text);
        Assert.Equal("40", hard.scoreLabel[0].text);
        Assert.All(Scenes.menu.panels[1].scoreLabel, l => Assert.Equal("0", l.text));
    }
}
