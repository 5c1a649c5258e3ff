/*
 * Sets the sound button images on awake from the sound preference. A value of 1 hides btnSound and
 * shows btnMute. Any other value, including an unset key that reads 0, does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundMute : MonoBehaviour {

	void Awake () {
        try
        {
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                setEnabled(GameObject.Find("btnSound"),GameObject.Find("btnMute"));
            }
            else
            {
                setEnabled(GameObject.Find("btnMute"), GameObject.Find("btnSound"));
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("error " + e.Data);
        }
	}

    private void setEnabled(GameObject objHide , GameObject objShow)
    {
        Image image = objHide.GetComponent<Image>();
        image.enabled = false;
        Image image2 = objShow.GetComponent<Image>();
        image2.enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
