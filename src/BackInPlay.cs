/*
 * Toggles the in-game pause with the back key. The state is kept in the "pause" preference as the
 * string "true" or "false", CanvasPause is slid into place, and Time.timeScale is set to 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackInPlay : MonoBehaviour
{
    public AudioClip clickAudio;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            playAudio(clickAudio, 1F);
            // Any value other than "false", including an unset preference, takes the resume
            // branch.
            if (PlayerPrefs.GetString("pause") == "false")
            {
                PlayerPrefs.SetString("pause", "true");
                // Pausing moves the pause canvas to x -10, and resuming puts it back at x 0.
                showInfoPause(-10F);
                Time.timeScale = 0f;
            }
            else
            {
                PlayerPrefs.SetString("pause", "false");
                showInfoPause(0F);
                Time.timeScale = 1f;
            }
        }
    }

    private void showInfoPause(float _possitionX)
    {
        GameObject objPanelInfo = GameObject.Find("CanvasPause");
        Vector3 pos = objPanelInfo.transform.position;
        pos.x = _possitionX;
        objPanelInfo.transform.position = pos;
    }
    private void playAudio(AudioClip audioClip, float volumeScale)
    {
        if (PlayerPrefs.GetInt("sound") != 1)
        {
            GetComponent<AudioSource>().PlayOneShot(audioClip, volumeScale);
        }
    }
}
