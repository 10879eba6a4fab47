/*
 * Tests for the language popup, the viewport camera, saving and resetting game data, and
 * decrypting. Each test first calls World.Fresh to reset shared state. Game data is read through
 * Load, which runs GDEDataManager.Init again on each call. A value read after edits therefore
 * shows what the edits saved, not what an earlier object still holds in memory.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Language selection, the viewport camera, and the game data.</summary>
public class DataTests
{
    /// <summary>
    /// Both calls are asserted, so an Init failure or an unknown key fails the test here instead of
    /// returning null to the caller.
    /// </summary>
    static T Load<T>(string key) where T : class, new()
    {
        Assert.True(GDEDataManager.Init("gde_data"));
        Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out T data));
        return data;
    }

    [Fact]
    public void TheMenuListsTheLanguagesWithTheCurrentSelectedAndAChoiceSetsIt()
    {
        World.Fresh();
        // The language is set before the menu scene loads, so the popup should open with Chinese
        // as its current value.
        Localization.language = "Chinese";
        SceneManager.LoadScene("MainMenu");
        // LoadScene only records the pending scene; the tick performs the switch and builds the
        // menu.
        Engine.Tick();

        UIPopupList popup = Scenes.menu.popup;
        Assert.Equal(new[] { "English", "Chinese", "Japanese" }, popup.items);
        Assert.Equal("Chinese", popup.value);
        // A second Refresh must not append the three languages again, so the item count stays 3.
        Scenes.menu.language.Refresh();
        Assert.Equal(3, popup.items.Count);

        // Setting the popup's value must write back into Localization.language.
        popup.value = "Japanese";
        Assert.Equal("Japanese", Localization.language);
    }

    [Fact]
    public void TheViewportCameraFollowsItsCornersAndTurnsOffWithTopLeft()
    {
        World.Fresh();
        Camera view = null;
        Transform topLeft = null;
        Engine.Batch(() =>
        {
            GameObject main = Scenes.Make("Main Camera", null, true, "MainCamera");
            main.transform.position = new Vector3(0f, 20f, 0f);
            main.AddComponent<Camera>().orthographicSize = 8f;
            // 720x1280 screen: the main camera sees x -4.5..4.5 and z -8..8.
            topLeft = Scenes.Make("TopLeft").transform;
            topLeft.position = new Vector3(-2.25f, 0f, 4f);
            Transform bottomRight = Scenes.Make("BottomRight").transform;
            bottomRight.position = new Vector3(2.25f, 0f, -4f);
            GameObject second = Scenes.Make("Viewport Camera");
            view = second.AddComponent<Camera>();
            UIViewport viewport = second.AddComponent<UIViewport>();
            viewport.topLeft = topLeft;
            viewport.bottomRight = bottomRight;
            viewport.fullSize = 10f;
        });
        Engine.Tick();

        // Worked through the corner positions: x -2.25 on a -4.5..4.5 view gives (−2.25+4.5)/9 =
        // 0.25 and x 2.25 gives 0.75, so width 0.5; z -4 on -8..8 gives (−4+8)/16 = 0.25 and z 4
        // gives 0.75, so height 0.5. The size 5 is fullSize 10 times that 0.5 height.
        Assert.Equal(0.25f, view.rect.x, 4);
        Assert.Equal(0.25f, view.rect.y, 4);
        Assert.Equal(0.5f, view.rect.width, 4);
        Assert.Equal(0.5f, view.rect.height, 4);
        Assert.Equal(5f, view.orthographicSize, 4);
        Assert.True(view.enabled);

        // Deactivating the top-left corner turns the camera off after a tick, and reactivating it
        // turns the camera back on.
        topLeft.gameObject.SetActive(false);
        Engine.Tick();
        Assert.False(view.enabled);
        topLeft.gameObject.SetActive(true);
        Engine.Tick();
        Assert.True(view.enabled);
    }

    [Fact]
    public void ChangedGameDataIsSavedAndReadBackByAFreshLoad()
    {
        World.Fresh();
        var enemy = Load<GDESmallEnemyData>("smallplane1");
        // Scalar fields are assigned directly. Each list is edited in place and then followed by
        // its Set_ call. The reloads below expect every one of these edits to persist.
        enemy.HP = 9;
        enemy.SPEED = 6.5f;
        var queue = Load<GDEQueueData>("L1_2");
        queue.PlaneTag = "smallplane5";
        var path = Load<GDEPlanePathData>("level01");
        path.smallplane1.Add(13);
        path.Set_smallplane1();
        var planes = Load<GDELevelPlaneData>("level_plane1");
        planes.LevelPlane.Reverse();
        planes.Set_LevelPlane();
        var level = Load<GDELevelData>("level1");
        level.QueueInfo.RemoveAt(0);
        level.Set_QueueInfo();

        enemy = Load<GDESmallEnemyData>("smallplane1");
        // SCORE 100 and EasyHP 2 were not touched, so they must keep their stored values next to
        // the edited HP and SPEED.
        Assert.Equal((9, 6.5f, 100, 2), (enemy.HP, enemy.SPEED, enemy.SCORE, enemy.EasyHP));
        // The 13 appended above sits after the two stored path entries.
        Assert.Equal(new[] { 2, 7, 13 }, Load<GDEPlanePathData>("level01").smallplane1);
        Assert.Equal(new[] { "smallplane3", "smallplane2", "smallplane1" }, Load<GDELevelPlaneData>("level_plane1").LevelPlane);
        level = Load<GDELevelData>("level1");
        // L1_1 was removed from index 0, so L1_2 leads. Its PlaneTag edit, made through a
        // separately loaded queue object, shows up in the level's list; Count 3 and TotalTime 1.5
        // are its unchanged stored values.
        Assert.Equal(new[] { "L1_2", "L1_3", "L1_4", "L1_5", "L1_6" }, level.QueueInfo.Select(q => q.Key));
        Assert.Equal(("smallplane5", 3, 1.5f), (level.QueueInfo[0].PlaneTag, level.QueueInfo[0].Count, level.QueueInfo[0].TotalTime));
    }

    [Fact]
    public void AResetRestoresItsFieldAndResetAllRestoresEveryField()
    {
        World.Fresh();
        var enemy = Load<GDESmallEnemyData>("smallplane1");
        enemy.HP = 9;
        enemy.SPEED = 6.5f;
        // Reset_HP restores only HP to its default 3; SPEED keeps 6.5, and the reload shows that
        // the reset was saved too.
        enemy.Reset_HP();
        Assert.Equal((3, 6.5f), (enemy.HP, enemy.SPEED));
        enemy = Load<GDESmallEnemyData>("smallplane1");
        Assert.Equal((3, 6.5f), (enemy.HP, enemy.SPEED));

        enemy.HardHP = 1;
        // ResetAll restores every field: HP 3, HardHP 5 and SPEED 4, which also holds after a
        // reload.
        enemy.ResetAll();
        Assert.Equal((3, 5, 4f), (enemy.HP, enemy.HardHP, enemy.SPEED));
        enemy = Load<GDESmallEnemyData>("smallplane1");
        Assert.Equal((3, 5, 4f), (enemy.HP, enemy.HardHP, enemy.SPEED));
    }

    [Fact]
    public void ALevelsResetAllRestoresItsQueueListAndEveryQueueInIt()
    {
        World.Fresh();
        var level = Load<GDELevelData>("level1");
        // Nested queue objects are edited and L1_6 is removed at index 5; the reload expects both
        // the nested edits and the shorter list.
        level.QueueInfo[0].Count = 7;
        level.QueueInfo[1].QueueType = "q";
        level.QueueInfo.RemoveAt(5);
        level.Set_QueueInfo();

        level = Load<GDELevelData>("level1");
        Assert.Equal((5, 7, "q"), (level.QueueInfo.Count, level.QueueInfo[0].Count, level.QueueInfo[1].QueueType));
        // ResetAll on the level must restore the full six-queue list and also the fields inside
        // each queue.
        level.ResetAll();
        string[] keys = { "L1_1", "L1_2", "L1_3", "L1_4", "L1_5", "L1_6" };
        Assert.Equal(keys, level.QueueInfo.Select(q => q.Key));
        Assert.Equal((3, "n"), (level.QueueInfo[0].Count, level.QueueInfo[1].QueueType));
        level = Load<GDELevelData>("level1");
        Assert.Equal(keys, level.QueueInfo.Select(q => q.Key));
        Assert.Equal((3, "n"), (level.QueueInfo[0].Count, level.QueueInfo[1].QueueType));
    }

    [Fact]
    public void DecryptReturnsTheTextEncryptedWithTheSamePassAndNothingForAnother()
    {
        World.Fresh();
        byte[] salt = Encoding.UTF8.GetBytes("gde salt 2016"), iv = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
        // 500 repeats of a line with a non-ASCII letter give a plaintext that spans many AES
        // blocks and contains multibyte UTF-8.
        string text = string.Concat(Enumerable.Range(0, 500).Select(i => $"wave {i}: ä ")); // about 6000 bytes
        byte[] cipher;
#pragma warning disable SYSLIB0041, SYSLIB0060
        byte[] key = new Rfc2898DeriveBytes("open sesame", salt).GetBytes(32);
#pragma warning restore SYSLIB0041, SYSLIB0060
        using (Aes aes = Aes.Create())
        using (var stream = new MemoryStream())
        {
            // CBC mode with the default PKCS7 padding, matching what Decrypt has to undo.
            aes.Mode = CipherMode.CBC;
            // Disposing the CryptoStream writes the final padded block before the stream is read
            // out.
            using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                crypto.Write(Encoding.UTF8.GetBytes(text));
            cipher = stream.ToArray();
        }

        Assert.Equal(text, new GDECrypto { Pass = "open sesame", Salt = salt, IV = iv }.Decrypt(cipher));
        // A pass that differs by one character must yield an empty string, not an exception.
        Assert.Equal("", new GDECrypto { Pass = "open sesame!", Salt = salt, IV = iv }.Decrypt(cipher));
    }
}
