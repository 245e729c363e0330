using UnityEngine;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Forwards to the start menu as soon as this scene starts.
        SceneManager.LoadScene("GameStart");
    }
}
