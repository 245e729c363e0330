/*
 * Shows an interstitial on the lose screen and again before returning to the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lose : MonoBehaviour
{
    void Start()
    {
        AndroidTool.single.Ad2Func();
    }
    public void LoseButton()
    {
        AndroidTool.single.Ad2Func();
        SceneManager.LoadScene("GameStart");
    }
}
