/*
 * Computes the distance score and keeps track of the high score. Other scripts call the static
 * AddPoint, which needs Start to have set instance first. Update copies the score into the "score"
 * preference and this object's Text every frame, and OnDestroy saves the high score.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
    private static int score = 0;
    private static int highScore;
    private static Point instance;
    private Player player;
    private static bool isHighScore;
    private UnityEngine.UI.Text txt;

    public static int AddPoint(GameObject obj, float pointBegin, float factor)
    {
        // Returns 0 once the player has died and leaves the stored score unchanged.
        if (instance.player.death)
        {
            return 0;
        }
        // The score is the x distance from pointBegin times factor, cast to int. For example, x
        // 12.5, pointBegin 2 and factor 10 give 105.
        score = (int)((obj.transform.position.x - pointBegin) * factor);
        // Beating the high score sets "isHighScore", which Player reads on death to ask for a
        // name.
        if (score > highScore)
        {
            PlayerPrefs.SetInt("isHighScore", 1);
            isHighScore = true;
            highScore = score;
        }
        return score;
    }
    // Use this for initialization
    void Awake()
    {
        // Every scene load starts unpaused for BackInPlay.
        PlayerPrefs.SetString("pause", "false");
    }

    void Start()
    {
        txt = gameObject.GetComponent<UnityEngine.UI.Text>();
        instance = this;
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        player = playerObj.GetComponent<Player>();
        score = 0;
        highScore = PlayerPrefs.GetInt("HighScore");
    }

    void OnDestroy()
    {
        PlayerPrefs.SetInt("HighScore", highScore);
    }


    private void resultInfo()
    {
        Debug.Log("done");
    }
    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("score", score);
        txt.text = string.Empty + score;
    }
}
