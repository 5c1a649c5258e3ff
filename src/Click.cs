/*
 * Handles the UI buttons of the menu, pause, game-over and name-entry screens. Awake publishes the
 * component as Click.instance, caches the panels it finds by name and resets the screen: the dark
 * overlay is hidden, the pause button is at its starting place and time is running. Panels are
 * shown and hidden by moving their transforms, not by toggling them. Pause state goes to the
 * "pause" preference and Time.timeScale. The game-over path reads the "score" and "name"
 * preferences and passes them to SaveRank.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;

public class Click : MonoBehaviour
{
    private bool isProcessing;
    private UnityEngine.UI.Text txt;
    public AudioClip clickAudio;
    private GameObject canvasPause;
    private GameObject canvasBlack;

    [SerializeField]
    private GameObject canvasInfoExit;
    private GameObject panelBtnPause;

    /// <summary>
    /// Set in Awake. Player calls showInfoDead and showInputName through it, so the play scene
    /// needs a Click.
    /// </summary>
    public static Click instance;

    /// <summary>
    /// The pause button panel's starting position, used to put the panel back after it has been
    /// moved off-screen.
    /// </summary>
    private Vector3 initPosBtnPause;
    void Awake()
    {
        instance = this;
        canvasPause = GameObject.Find("CanvasPause");
        canvasBlack = GameObject.Find("CanvasBlack");
        panelBtnPause = GameObject.Find("PanelBtnPause");
        if (panelBtnPause != null)
        {
            initPosBtnPause = panelBtnPause.transform.position;
        }
        showCanvasBlack(false);
        showButtonPause(true);
        // Time.timeScale is global and survives scene loads, so a scene entered from a paused
        // state would otherwise stay frozen.
        Time.timeScale = 1f;
    }

    /// <summary>
    /// y 0 covers the view with the dark canvas and y 100 moves it away. Nothing happens when the
    /// scene has no CanvasBlack.
    /// </summary>
    private void showCanvasBlack(bool isShow)
    {
        Debug.Log("back");
        if (canvasBlack != null)
        {
            var pos = canvasBlack.transform.position;
            if (isShow)
            {
                pos.y = 0f;
            }
            else
            {
                pos.y = 100f;
            }
            canvasBlack.transform.position = pos;
            Debug.Log("back show");
        }
    }

    private void showButtonPause(bool isShow)
    {
        Debug.Log("back");
        if (panelBtnPause != null)
        {
            var pos = panelBtnPause.transform.position;
            if (isShow)
            {
                pos = initPosBtnPause;
            }
            else
            {
                // Hiding only moves x to -100, while showing restores the whole saved position.
                pos.x = -100f;
            }
            panelBtnPause.transform.position = pos;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Shows a game-over panel by moving it to y 0, with the dark overlay on and the pause button
    /// off, and writes the score into the Text tagged pointWhenDead.
    /// </summary>
    public void showInfoDead(GameObject objGameObject, int score)
    {
        showCanvasBlack(true);
        showButtonPause(false);
        txt = GameObject.FindGameObjectWithTag("pointWhenDead").GetComponent<UnityEngine.UI.Text>();
        txt.text = score + string.Empty;
        var pos = objGameObject.transform.position;
        pos.y = 0;
        objGameObject.transform.position = pos;
    }

    /// <summary>
    /// Works like showInfoDead but places the panel at y 21.5 and fills fieldName with the last
    /// saved name, if there is one.
    /// </summary>
    public void showInputName(GameObject objGameObject)
    {
        showCanvasBlack(true);
        showButtonPause(false);
        InputField field = GameObject.Find("fieldName").GetComponent<InputField>();
        if (PlayerPrefs.GetString("name") != string.Empty)
        {
            field.text = PlayerPrefs.GetString("name");
        }
        Vector3 pos = objGameObject.transform.position;
        pos.y = 21.5f;
        objGameObject.transform.position = pos;
    }


    /// <summary>
    /// Writes "true" to the pause preference, so BackInPlay's back key resumes next. It also slides
    /// CanvasPause to x -16.7 and stops time.
    /// </summary>
    public void btnPause()
    {
        showCanvasBlack(true);
        PlayerPrefs.SetString("pause", "true");
        Debug.Log("btnPause");
        playAudio(clickAudio, 1F);
        showInfoPause(-16.7f);
        Time.timeScale = 0f;
    }

    public void btnRePause()
    {
        showCanvasBlack(false);
        PlayerPrefs.SetString("pause", "false");
        Debug.Log("btnRePause");
        playAudio(clickAudio, 1F);
        showInfoPause(0f);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Uses the canvas cached in Awake, where BackInPlay searches for it on every call.
    /// </summary>
    private void showInfoPause(float _possitionX)
    {
        Vector3 pos = canvasPause.transform.position;
        pos.x = _possitionX;
        canvasPause.transform.position = pos;
    }

    /// <summary>
    /// The door close animation plays during the 1.5 s wait before the "play" scene loads.
    /// </summary>
    public void btnPlay()
    {
        playAudio(clickAudio, 1F);
        closeDoor();
        StartCoroutine(delayLoadScene("play", 1.5f));
    }

    public void btnHome()
    {
        playAudio(clickAudio, 1F);
        Debug.Log("btnHome");
        // Build index 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);
    }

    public void btnRepeat()
    {
        // Reset first so the reloaded scene starts unpaused.
        Time.timeScale = 1f;
        playAudio(clickAudio, 1F);
        Debug.Log("btnRepeat");
        // Application.loadedLevel is the build index of the current scene, so this restarts the
        // level.
        SceneManager.LoadScene(Application.loadedLevel);
    }

    public void btnRank()
    {
        playAudio(clickAudio, 1F);
        closeDoor();
        StartCoroutine(delayLoadScene("rank", 1.5f));
    }

    public void btnQuit()
    {
        Debug.Log("btnQuit");
        playAudio(clickAudio, 1F);
        Application.Quit();
    }

    /// <summary>
    /// Only shifts canvasInfoExit to x 19, and btnBack returns it to x 0.
    /// </summary>
    public void btnRemoveAds()
    {
        Vector3 pos = canvasInfoExit.transform.position;
        pos.x = 19f;
        canvasInfoExit.transform.position = pos;
    }

    public void btnBack()
    {
        Vector3 pos = canvasInfoExit.transform.position;
        pos.x = 0f;
        canvasInfoExit.transform.position = pos;
    }

    private void closeDoor()
    {
        // Needs an object named loadLv2Close whose Animator has a "close" trigger.
        Animator doorController = GameObject.Find("loadLv2Close").transform.GetComponent<Animator>();
        doorController.SetTrigger("close");
    }
    IEnumerator delayLoadScene(string nameScene, float second)
    {
        yield return new WaitForSeconds(second);
        SceneManager.LoadScene(nameScene);
    }
    private void resultInfo()
    {
        Debug.Log("done");
    }

    public void btnDone()
    {
        playAudio(clickAudio, 1F);
        InputField field = GameObject.Find("fieldName").GetComponent<InputField>();
        Debug.Log(field.text);
        // An empty field gets the name "name default" plus a number from 1 to 999, because the int
        // form of Random.Range excludes its upper bound.
        if (field.text != string.Empty)
        {
            PlayerPrefs.SetString("name", field.text);
        }
        else
        {
            PlayerPrefs.SetString("name", "name default" + UnityEngine.Random.Range(1, 1000));
        }
        // The saved name and the last score from preferences go to SaveRank, with resultInfo as
        // the callback, which only logs.
        SaveRank.saveHighScore(this, PlayerPrefs.GetString("name"), PlayerPrefs.GetInt("score"), resultInfo);

        // The death panel follows half a second later.
        StartCoroutine(delayShowInfoDead(0.5f));
    }
    public void btnSound()
    {
        // Any exception, such as one from a missing button object, is swallowed. The preference
        // then stays unchanged because it is set after setEnabled.
        try
        {
            setEnabled(GameObject.Find("btnSound"), GameObject.Find("btnMute"));
            playAudio(clickAudio, 1F);
            Debug.Log("btnSound");
            // 1 means muted, since playAudio skips sounds while "sound" is 1. The click above
            // still plays because it read the old value first.
            PlayerPrefs.SetInt("sound", 1);
        }
        catch (Exception)
        {
        }
    }

    public void btnMute()
    {
        try
        {
            setEnabled(GameObject.Find("btnMute"), GameObject.Find("btnSound"));
            playAudio(clickAudio, 1F);
            Debug.Log("btnMute");
            PlayerPrefs.SetInt("sound", 0);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Changes visibility by enabling or disabling the Image components only, and the button
    /// objects stay active.
    /// </summary>
    private void setEnabled(GameObject objHide, GameObject objShow)
    {
        Image btn1 = objHide.GetComponent<Image>();
        btn1.enabled = false;
        Image btn2 = objShow.GetComponent<Image>();
        btn2.enabled = true;
    }

    public void btnGameBirdLink()
    {
        playAudio(clickAudio, 1F);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.QUALETRO.BackBird");
    }

    public void btnGameMouseLink()
    {
        playAudio(clickAudio, 1F);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.qualetro.MousePunch");
    }

    public void btnShare()
    {
        playAudio(clickAudio, 1F);
        // isProcessing stops a second share from starting while one is still running.
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
        Debug.Log("btnShare");
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // Waits for the end of the frame, so the frame finishes rendering before the share starts.
        yield return new WaitForEndOfFrame();

        // Outside the editor, builds an Android ACTION_SEND intent that carries a plain-text store
        // link and starts it from Unity's current activity. No screenshot is attached.
        if (!Application.isEditor)
        {

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.QUALETRO.StickmanRun");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);

        }
        isProcessing = false;
    }

    IEnumerator delayShowInfoDead(float second)
    {
        yield return new WaitForSeconds(second);
        // CanvasMenu is the panel that showInfoDead moves into view.
        showInfoDead(GameObject.Find("CanvasMenu"), PlayerPrefs.GetInt("score"));
    }
    private void playAudio(AudioClip audioClip, float volumeScale)
    {
        // Same mute rule as the other scripts: any value except 1 plays the sound.
        if (PlayerPrefs.GetInt("sound") != 1)
        {
            GetComponent<AudioSource>().PlayOneShot(audioClip, volumeScale);
        }
    }
}
