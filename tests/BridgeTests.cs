/*
 * Checks the save file and the Android bridge: each test gets a fresh temporary save folder and an
 * empty call log, then verifies default progress and a save round trip, the order of requests
 * reaching the activity, and that an ad callback runs only while registered.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BridgeTests
{
    public BridgeTests()
    {
        // The trailing slash matters, since the save file path is joined by plain concatenation,
        // as the File.Exists check shows.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName + "/";
        AndroidJavaObject.calls.Clear();
    }

    [Fact]
    public void ProgressStartsWithLevelOneAndLoadsBackAsSaved()
    {
        Data data = Save.LoadPlaneJson();
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false, false }, data.level_lock_data);
        Assert.False(data.isTeaching);
        Assert.True(File.Exists(Application.persistentDataPath + "Snake_Data.json"));

        data.level_lock_data[4] = true;
        data.isTeaching = true;
        Save.SavePlaneJson(data);
        Data loaded = Save.LoadPlaneJson();
        Assert.Equal(data.level_lock_data, loaded.level_lock_data);
        Assert.True(loaded.isTeaching);
    }

    [Fact]
    public void AndroidToolAsksTheActivityAndRunsTheAdCallbackOnSuccess()
    {
        int watched = 0;
        AndroidTool.AdCallBack callBack = () => watched++;
        AndroidTool.single.Ad2Func();
        AndroidTool.single.KeFu();
        AndroidTool.single.MoreGame();
        AndroidTool.single.ExitGame();
        AndroidTool.single.CallAdEvent(AndroidToolEnum.locklevel, callBack);
        Assert.Equal(new[] { "ChaPing", "KeFu", "MoreGame", "ExitGame", "GameVideo1 1" }, AndroidJavaObject.calls);
        Assert.Equal(0, watched);

        GameObject activity = GameObject.Find("AndroidObj");
        activity.SendMessage("AdSuccessCallBack", "1");
        Assert.Equal(1, watched);

        AndroidTool.single.RemoveEvent(AndroidToolEnum.locklevel, callBack);
        // After RemoveEvent the same success message throws rather than being ignored, and the
        // count stays at 1.
        Assert.Throws<Exception>(() => activity.SendMessage("AdSuccessCallBack", "1"));
        Assert.Equal(1, watched);
    }
}
