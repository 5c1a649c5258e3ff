/*
 * On the back key (Escape), plays a click unless sound is muted, then loads the scene named in
 * lblLevelToBack half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour
{

    [SerializeField]
    string lblLevelToBack;

    public AudioClip clickAudio;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("back");
            if (PlayerPrefs.GetInt("sound") != 1)
            {
                GetComponent<AudioSource>().PlayOneShot(clickAudio, 1F);
            }
            // The delay gives the click time to play before the scene changes.
            StartCoroutine(setLoadLevelDelayToSound(0.5f));
        }
    }

    IEnumerator setLoadLevelDelayToSound(float _time)
    {
        yield return new WaitForSeconds(_time);
        SceneManager.LoadScene(lblLevelToBack);
    }
}
