/*
 * Starts the background music when the scene starts and stops it again when the "sound" preference
 * is 1, which every script here treats as muted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BgAudio : MonoBehaviour
{
    public AudioClip bgAudio;
    // Use this for initialization
    void Start()
    {
        GetComponent<AudioSource>().clip = bgAudio;
        GetComponent<AudioSource>().PlayOneShot(bgAudio, 1F);
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            // Stop also halts the one-shot that was started just above.
            GetComponent<AudioSource>().Stop();
        }
        else
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
