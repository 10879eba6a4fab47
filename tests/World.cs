using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test, and the level scene started as the main menu would.</summary>
public static class World
{
    public static void Fresh()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        Scenes.Setup();
    }

    /// <summary>Starts a level scene and runs until the player's plane is in it.</summary>
    public static Scenes.Level StartLevel(int level = 1, PlayerType plane = PlayerType.PlayerPlane1, Level_Difficult difficult = Level_Difficult.Normal, System.Action setup = null)
    {
        Fresh();
        setup?.Invoke();
        Player.NewRun(level, plane, difficult);
        SceneManager.LoadScene(level.ToString());
        Engine.Tick();
        Assert.True(Engine.RunUntil(() => Scenes.level.gameDataManager.getPlayerInstance() != null, 2f));
        return Scenes.level;
    }
}
