using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Menu buttons: 1 opens level select, 2 exits through AndroidTool; other values do nothing.
    /// </summary>
    public void StartButton(int i)
    {
        switch (i)
        {
            case 1:
                SceneManager.LoadScene("GameLevel");
                break;
            case 2:
                AndroidTool.single.ExitGame();
                break;
        }
    }
}
