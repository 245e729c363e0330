/*
 * Drives the game through Scenes as a player would: each test resets the shared static state,
 * loads a scene, sends commands and checks the scene, visible objects, speed, position, saved
 * progress or activity log. Load queues a scene and runs one frame so it is built and started;
 * Play runs each command with its trailing frame; Calls compares the whole log, so order and count
 * of requests matter.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Time scale and current level are reset too, since tests share one process and a test can
    /// leave them changed.
    /// </summary>
    public GameTests()
    {
        Engine.build = Scenes.Build;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName + "/";
        AndroidJavaObject.calls.Clear();
        Time.timeScale = 1;
        Common.cur_lv = 1;
    }

    static GamePlay Game => GamePlay.Instance;
    static Vector3 Train => GamePlay.Instance.Train.position;

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Scenes.Frame();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines) Scenes.Command(line);
    }

    static bool Active(string name) => GameObject.Find(name) != null;

    static void Unlock(int level)
    {
        Data data = Save.LoadPlaneJson();
        data.level_lock_data[level - 1] = true;
        Save.SavePlaneJson(data);
    }

    /// <summary>
    /// Music is started before the load and the zone entered at rest; the music object must end
    /// inactive.
    /// </summary>
    static void EnteringStopsTheMusic(string zone, string scene)
    {
        SoundManager.Instance.PlayMusic();
        Load("Level1");
        Play("enter " + zone);
        Assert.Equal(scene, Engine.scene);
        Assert.False(SoundManager.Instance.MusicPlayer.gameObject.activeSelf);
    }

    static void Calls(params string[] expected) => Assert.Equal(expected, AndroidJavaObject.calls);

    [Fact]
    public void SplashLoadsTheMainMenu()
    {
        Load("splash");
        Assert.Equal("GameStart", Engine.scene);
    }

    [Fact]
    public void MainMenuExitsOrOpensTheLevelList()
    {
        Load("GameStart");
        Play("StartButton 2");
        Calls("ExitGame");
        Play("StartButton 1");
        Assert.Equal("GameLevel", Engine.scene);
    }

    [Fact]
    public void LevelListShowsProgress()
    {
        Unlock(3);
        Load("GameLevel");
        Transform lv = ((GameLevel)Scenes.screen).lv;
        // Lock is child 1 of each node, so with levels 1 and 3 unlocked only indices 0 and 2 have
        // their lock hidden.
        for (int i = 0; i < 10; i++) Assert.Equal(i != 0 && i != 2, lv.GetChild(i).GetChild(1).gameObject.activeSelf);

        new GameObject("SelectLv").AddComponent<SelectLv>().lv_node = lv.gameObject;
        Scenes.Frame();
        for (int i = 0; i < 10; i++) Assert.Equal(i == 0 || i == 2, lv.GetChild(i).gameObject.activeSelf);
    }

    [Fact]
    public void LevelGoalOpensAndCloses()
    {
        Load("GameLevel");
        Play("LevelButton 9");
        Assert.True(Active("TiShi"));
        Assert.Equal("穿过大桥并鸣笛三次", ((GameLevel)Scenes.screen).Lab_TiShi.text);
        Play("CloseButton");
        Assert.False(Active("TiShi"));
    }

    [Fact]
    public void AnUnlockedLevelOrInfiniteLoadsAfterAnInterstitial()
    {
        Unlock(2);
        Load("GameLevel");
        // BBB shows one interstitial before the picked level loads and sets the current level.
        Play("LevelButton 2", "BBB");
        Assert.Equal("Level2", Engine.scene);
        Assert.Equal(2, Common.cur_lv);
        Calls("ChaPing");
        Load("GameLevel");
        Play("LevelButton Infinite", "BBB");
        Assert.Equal("Infinite", Engine.scene);
    }

    [Fact]
    public void ALockedLevelAsksForTheVideoAdAndStays()
    {
        Load("GameLevel");
        Play("LevelButton 5", "BBB");
        // The video request names GameVideo1 with argument 1; the stub activity never reports it
        // watched, so the scene and the saved lock stay unchanged.
        Calls("ChaPing", "GameVideo1 1");
        Assert.Equal("GameLevel", Engine.scene);
        Assert.False(Save.LoadPlaneJson().level_lock_data[4]);
    }

    [Fact]
    public void ALevelUnlockedByTheVideoAdUnlocksTheOneAfterItWhenWon()
    {
        Load("GameLevel");
        Play("LevelButton 5", "BBB");
        // The ad's success is faked by messaging the activity's object; the extra frame lets the
        // level load it queues take effect.
        GameObject.Find("AndroidObj").SendMessage("AdSuccessCallBack", "1");
        Scenes.Frame();
        Assert.Equal("Level5", Engine.scene);
        Play("enter FiveWin", "WinButton 1");
        Assert.True(Save.LoadPlaneJson().level_lock_data[5]);
        Assert.Equal("Level6", Engine.scene);
    }

    [Fact]
    public void BackHomeGoesToTheMenuAfterAnInterstitial()
    {
        Load("GameLevel");
        Play("BackHome");
        Calls("ChaPing");
        Assert.Equal("GameStart", Engine.scene);
    }

    [Fact]
    public void TheSliderSetsTheSpeedAndAtZeroTheTrainStops()
    {
        Load("Level1");
        Play("speed 0.5", "wait 2");
        // Half the top speed for two seconds ends near speed 5 but only 7 to 8 units along z, less
        // than the 10 a constant 5 would give, so the speed builds up.
        Assert.InRange(Game.cur_speed, 4.8f, 5.2f);
        Assert.InRange(Train.z, 7f, 8f);
        Play("speed 0", "wait 2");
        Assert.True(Game.cur_speed <= 0);
        float z = Train.z;
        Play("wait 1");
        Assert.Equal(z, Train.z);
    }

    [Fact]
    public void SteeringTurnsTheTrainWhichMovesAlongItsHeading()
    {
        Load("Level1");
        Play("down Left", "wait 1", "up Left", "wait 1");
        // Left held about a second takes the heading from 5 to about -5, and Right about two
        // seconds to about 15: roughly 10 degrees a second each way.
        Assert.InRange(GamePlay.Instance.Train.localEulerAngles.y, -5.5f, -4.5f);
        Play("speed 1", "wait 3");
        Assert.True(Train.x < -0.5f);
        Play("down Right", "wait 2", "up Right");
        Assert.InRange(GamePlay.Instance.Train.localEulerAngles.y, 14.5f, 15.5f);
    }

    [Fact]
    public void TheHornHonksOnceInThreeSeconds()
    {
        Load("Level1");
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Play("down Horn", "up Horn");
        Console.SetOut(console);
        // The horn's press and release are checked through what they print: exactly down, then up.
        Assert.Equal("down" + Environment.NewLine + "up" + Environment.NewLine, output.ToString());
        Play("MusicButton", "MusicButton");
        // A second press at once is not counted; after 3 seconds the next one is, so a honk counts
        // once in 3 seconds.
        Assert.Equal(1, Game.mus_Count);
        Play("wait 3", "MusicButton");
        Assert.Equal(2, Game.mus_Count);
        Calls("ChaPing", "ChaPing");
    }

    [Fact]
    public void ViewSwitchesBetweenTheCameras()
    {
        Load("Level1");
        Play("ShiYe");
        Assert.True(Active("cam2"));
        Assert.False(Active("cam1"));
        Play("ShiYe");
        Assert.True(Active("cam1"));
        Assert.False(Active("cam2"));
        Calls("ChaPing", "ChaPing");
    }

    [Fact]
    public void TheTutorialStepsThroughAndOnceFinishedStaysHidden()
    {
        Load("Level1");
        // Sure hides the tutorial for this load only; stepping Teaching through its three prompts
        // hides it and saves isTeaching, so Level2 starts without it.
        Play("Sure");
        Assert.False(Active("JiaoXue"));
        Load("Level1");
        Play("Teaching");
        Assert.True(Active("TS2"));
        Assert.False(Active("TS1") || Active("Hand"));
        Play("Teaching");
        Assert.True(Active("TS3"));
        Assert.False(Active("TS2"));
        Play("Teaching");
        Assert.False(Active("JiaoXue"));
        Assert.True(Save.LoadPlaneJson().isTeaching);
        Load("Level2");
        Assert.False(Active("JiaoXue"));
    }

    [Fact]
    public void PauseStandsTheTrainAndPendingCallsStill()
    {
        Load("Level1");
        Play("speed 1", "wait 1", "MusicButton", "PauseButton 11");
        Assert.True(Active("Pause"));
        float z = Train.z;
        // While paused, five seconds move nothing and a later honk still isn't counted, so the
        // train and the honk's wait both stand still.
        Play("wait 5", "MusicButton");
        Assert.Equal(z, Train.z);
        Assert.Equal(1, Game.mus_Count);
        Play("PauseButton 22", "wait 1");
        Assert.False(Active("Pause"));
        Assert.True(Train.z > z);
    }

    [Fact]
    public void StoppingAtTheEndWins()
    {
        Load("Level1");
        // Entering the end while moving only shows the TS prompt; the win comes after stopping and
        // waiting.
        Play("speed 1", "wait 1", "enter EndPosition");
        Assert.True(Active("TS"));
        Assert.Equal("Level1", Engine.scene);
        Play("speed 0", "wait 3");
        Assert.Equal("Win", Engine.scene);
    }

    [Fact]
    public void StoppedInAWinZoneWinsAndEnteringTheEndAtRestStopsTheMusic()
    {
        foreach (string zone in new[] { "stop1", "FiveWin" })
        {
            Load("Level5");
            // Entered at rest, stop1 and FiveWin win in the enter command's own frame.
            Play("enter " + zone);
            Assert.Equal("Win", Engine.scene);
        }
        EnteringStopsTheMusic("EndPosition", "Win");
    }

    [Fact]
    public void RunningARedLightOrEnteringALoseZoneLoses()
    {
        Load("Level2");
        Play("enter stop2", "leave");
        Assert.Equal("Level2", Engine.scene);
        Play("speed 1", "wait 1", "enter stop2");
        Assert.Equal("Lose", Engine.scene);
        EnteringStopsTheMusic("Lose", "Lose");
    }

    [Fact]
    public void LevelNineWinsOnlyAfterThreeHonks()
    {
        Load("Level9");
        // Honks 3.1 seconds apart each clear the 3 second limit; two in nineWin only show the
        // prompt, the third wins.
        Play("enter nineWin", "MusicButton", "wait 3.1", "MusicButton", "wait 3.1");
        Assert.True(Active("TS"));
        Assert.Equal("Level9", Engine.scene);
        Play("MusicButton");
        Assert.Equal("Win", Engine.scene);
    }

    [Fact]
    public void WinningUnlocksTheNextLevelBelowTen()
    {
        Common.cur_lv = 3;
        Load("Win");
        // Loading Win after level 3 saves level 4 unlocked at index 3; after level 10, Next is
        // hidden.
        Assert.True(Save.LoadPlaneJson().level_lock_data[3]);
        Calls("ChaPing");
        Play("WinButton 1");
        Assert.Equal("Level4", Engine.scene);
        Common.cur_lv = 10;
        Load("Win");
        Assert.False(Active("Next"));
        Play("WinButton 2");
        Assert.Equal("GameStart", Engine.scene);
    }

    [Fact]
    public void LoseShowsInterstitialsAndGoesHome()
    {
        Load("Lose");
        Calls("ChaPing");
        Play("LoseButton");
        Calls("ChaPing", "ChaPing");
        Assert.Equal("GameStart", Engine.scene);
    }

    [Fact]
    public void SoundManagerSwitchesMusicAndPlaysNamedSounds()
    {
        Load("GameStart");
        SoundManager sound = SoundManager.Instance;
        sound.StopMusic();
        Assert.False(sound.MusicPlayer.gameObject.activeSelf);
        sound.PlayMusic();
        Assert.True(sound.MusicPlayer.gameObject.activeSelf);
        sound.PlaySound("horn");
        // A named sound is loaded from the Music path, so horn becomes the clip Music/horn.
        Assert.Equal("Music/horn", sound.SoundPlayer.clip.name);
        Assert.True(sound.SoundPlayer.isPlaying);
        sound.StopSound();
        Assert.False(sound.SoundPlayer.isPlaying);
    }
}
