/*
 * On start, the win screen unlocks the next level and advances Common.cur_lv, and below level 10
 * it also plays an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Win : MonoBehaviour
{
    void Start()
    {
        // At level 10 or above nothing is unlocked, and the third child is hidden.
        if (Common.cur_lv >= 10)
        {
            transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            Data data = Save.LoadPlaneJson();
            // cur_lv counts from 1, so index cur_lv is the next level; for example, 3 unlocks
            // index 3, which is level 4, then becomes 4.
            data.level_lock_data[Common.cur_lv] = true;
            Save.SavePlaneJson(data);

            Common.cur_lv++;
        }

        AndroidTool.single.Ad2Func();
    }
    public void WinButton(int name)
    {
        AndroidTool.single.Ad2Func();
        switch (name)
        {
            case 1:
                // "Level" + cur_lv is the level just unlocked, except at 10, where it repeats
                // level 10.
                SceneManager.LoadScene("Level" + Common.cur_lv);
                break;
            case 2:
                SceneManager.LoadScene("GameStart");
                break;
        }
    }

}
