/*
 * Keeps audio playing across scenes. Awake stores the newest instance in Instance. Music starts
 * and stops by turning the music player's GameObject on or off. Effects load by name from
 * Resources/Music.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource MusicPlayer;
    public AudioSource SoundPlayer; //音效播放
    void Awake()
    {
        Instance = this;

        DontDestroyOnLoad(this.gameObject);
    }
    //播放背景
    public void PlayMusic()
    {
        MusicPlayer.gameObject.SetActive(true);
    }
    //暂停背景音乐
    public void StopMusic()
    {
        MusicPlayer.gameObject.SetActive(false);
    }
    //播放特效声音
    public void PlaySound(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>("Music/" + name);
        this.SoundPlayer.clip = clip;

        SoundPlayer.PlayOneShot(clip);
    }
    //暂停特效声音
    public void StopSound()
    {
        SoundPlayer.Stop();
    }
}
