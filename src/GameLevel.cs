/*
 * Drives the level-select screen. Start reads the save and hides the second child of each unlocked
 * level button. LevelButton must run first: it records the chosen level and shows its task hint.
 * BBB then loads an unlocked level, or for a locked one registers UnlockLv as the video-ad
 * callback. UnlockLv saves the unlock and loads the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLevel : MonoBehaviour
{
    public GameObject TiShi;
    public Text Lab_TiShi;
    public Transform lv;

    string level_name;
    // Use this for initialization
    void Start()
    {
        Data data = Save.LoadPlaneJson();
        // Each child index must exist in level_lock_data, and a new save holds ten entries.
        for (int i = 0; i < lv.childCount; i++)
        {
            if (data.level_lock_data[i])
            {
                lv.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void LevelButton(string name)
    {
        // BBB and UnlockLv both read this; it is null until a button has been pressed.
        level_name = name;
        TiShi.SetActive(true);
        // This text stays for any name without a case, such as "Infinite".
        Lab_TiShi.text = "aaa";
        switch (name)
        {
            case "1":
                Lab_TiShi.text = "将车开动起来并在终点前停下来";
                break;
            case "2":
                Lab_TiShi.text = "红灯前停下来";
                break;
            case "3":
                Lab_TiShi.text = "将车开到终点";
                break;
            case "4":
                Lab_TiShi.text = "红灯前停下来";
                break;
            case "5":
                Lab_TiShi.text = "第二个路口停下来";
                break;
            case "6":
                Lab_TiShi.text = "第一个路口停下来";
                break;
            case "7":
                Lab_TiShi.text = "第二个路口停下来";
                break;
            case "8":
                Lab_TiShi.text = "成功穿过大桥";
                break;
            case "9":
                Lab_TiShi.text = "穿过大桥并鸣笛三次";
                break;
            case "10":
                Lab_TiShi.text = "将车开到终点";
                break;
        }
    }
    public void BBB()
    {
        if(level_name!="Infinite")
        {
            // The interstitial shows on every numbered attempt, whether the level is locked or
            // not.
            AndroidTool.single.Ad2Func();
            Data data = Save.LoadPlaneJson();
            print(data.level_lock_data);
            // The text goes through float to int, so "3" becomes 3 and checks index 2. A locked
            // level returns here without loading a scene; loading then happens only through
            // UnlockLv.
            if (!data.level_lock_data[(int)float.Parse(level_name) - 1])
            {
                AndroidTool.single.CallAdEvent(AndroidToolEnum.locklevel,UnlockLv);
                return;
            }
            // Set only for numbered levels, so "Infinite" keeps the previous value.
            Common.cur_lv = (int)float.Parse(level_name);
        }
        // A name with no case loads nothing.
        switch (level_name)
        {
            case "1":
                SceneManager.LoadScene("Level1");
                break;
            case "2":
                SceneManager.LoadScene("Level2");
                break;
            case "3":
                SceneManager.LoadScene("Level3");
                break;
            case "4":
                SceneManager.LoadScene("Level4");
                break;
            case "5":
                SceneManager.LoadScene("Level5");
                break;
            case "6":
                SceneManager.LoadScene("Level6");
                break;
            case "7":
                SceneManager.LoadScene("Level7");
                break;
            case "8":
                SceneManager.LoadScene("Level8");
                break;
            case "9":
                SceneManager.LoadScene("Level9");
                break;
            case "10":
                SceneManager.LoadScene("Level10");
                break;
            case "Infinite":
                SceneManager.LoadScene("Infinite");
                break;
        }
    }

    public void UnlockLv()
    {
        // Re-reads the save rather than reusing Start's copy, so other unlocks made since then are
        // kept.
        Data data = Save.LoadPlaneJson();
        // For example, "4" sets index 3 to true, stores cur_lv = 4 and loads "Level4".
        int level = (int)float.Parse(level_name);
        data.level_lock_data[level-1] = true;
        Save.SavePlaneJson(data);
        Common.cur_lv = level;
        SceneManager.LoadScene("Level" + level);
    }

    public void BackHome()
    {
        AndroidTool.single.Ad2Func();
        SceneManager.LoadScene("GameStart");
    }
    public void CloseButton()
    {
        TiShi.SetActive(false);
    }
}
