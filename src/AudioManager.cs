/*
 * Plays the sounds for a new best score, a game over and a button click. Each method looks up a
 * scene object by a fixed name. If the object is absent, it creates one with an AudioSource, so
 * later calls reuse that object. It then loads the clip from Resources and plays it.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }
    
    public void NewBestScoreSound()
    {
        // Because the same AudioSource is reused, a second call restarts the clip instead of
        // layering a second copy over it.
        GameObject audioGameObject = GameObject.Find("BestScoreSound");
        AudioSource audioSource;
        if (audioGameObject != null)
        {
            audioSource = audioGameObject.GetComponent<AudioSource>();
        }
        else
        {
            audioGameObject = new GameObject("BestScoreSound");
            audioSource = audioGameObject.AddComponent<AudioSource>();
        }
        audioSource.clip = Resources.Load<AudioClip>("newrecord");
        audioSource.Play();
    }
    
    public void GameOverSound()
    {
        GameObject audioGameObject = GameObject.Find("GameOverSound");
        AudioSource audioSource;
        if (audioGameObject != null)
        {
            audioSource = audioGameObject.GetComponent<AudioSource>();
        }
        else
        {
            audioGameObject = new GameObject("GameOverSound");
            audioSource = audioGameObject.AddComponent<AudioSource>();
        }
        audioSource.clip = Resources.Load<AudioClip>("gameover");
        audioSource.Play();
    }
    
    public void ClickedButtonSound()
    {
        GameObject audioGameObject = GameObject.Find("ButtonSound");
        AudioSource audioSource;
        if (audioGameObject != null)
        {
            audioSource = audioGameObject.GetComponent<AudioSource>();
        }
        else
        {
            audioGameObject = new GameObject("ButtonSound");
            audioSource = audioGameObject.AddComponent<AudioSource>();
        }
        audioSource.clip = Resources.Load<AudioClip>("button");
        audioSource.Play();
        // Keeps the button sound object across scene loads, because MenuManager starts a scene
        // change right after this click and the sound would otherwise end with the old scene.
        DontDestroyOnLoad(audioGameObject);
    }
}
