/*
 * Drives the start screen. Escape toggles a quit panel named canvasInfoExit and shows an
 * interstitial ad on the first press. btnShare opens the Android share sheet with a store link.
 * Click sounds play only while the sound preference is not 1.
 */
using UnityEngine;
using System.Collections;


public class StartController : MonoBehaviour
{
    private bool isProcessing;

    public AudioClip clickAudio;

    private bool exit;

    void Awake(){
        Admob.RequestInterstitial();

    }

    void Start()
    {
       
        Admob.setShowInterBanner(true);
        Admob.hideBanner();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            playAudio(clickAudio, 1);
            // Each Escape press flips exit. A false value moves the panel to x 0 and shows the ad,
            // and a true value moves it back to x 20.
            if (!exit)
            {
                Admob.showInterBanner();
                showInfoQuit(0);
                exit = true;

            }
            else
            {
                showInfoQuit(20);
                exit = false;
            }
        }
    }

    public void btnNoQuit()
    {
        Debug.Log("btnNoQuit");
        playAudio(clickAudio, 1);
        showInfoQuit(20);
        exit = false;
    }

    public void btnShare()
    {

        playAudio(clickAudio, 1);
        // isProcessing blocks a second share from starting while one is still running.
        if ( ! isProcessing )
            StartCoroutine( ShareScreenshot() );
        Debug.Log("btnShare");
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        yield return new WaitForEndOfFrame();

        // The Android intent calls are skipped in the editor, where no Java activity exists. Only
        // a text link is shared, not an image.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.example.MousePunch");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);

        }
        isProcessing = false;
        
    }

    private void showInfoQuit(float _position){

        // Only the x coordinate changes, and y and z keep their current values.
        Vector3 nextPosition = GameObject.Find("canvasInfoExit").transform.position;
        nextPosition.x = _position;
        GameObject.Find("canvasInfoExit").transform.position = nextPosition;

    }

    private void playAudio(AudioClip audioClip, float volumeScale)
    {
        // A value of 1 silences clicks, the same value for which SoundMute shows btnMute.
        if (PlayerPrefs.GetInt("sound") != 1)
        {
            GetComponent<AudioSource>().PlayOneShot(audioClip, volumeScale);
        }
    }
}
