/*
 * Each frame, unless the player on the Player-tagged object is dead or paused, slides this object
 * and the serialized bg object left by speed times frame time, then sets speed from the value
 * Point.AddPoint returns. Start must run first, since Update reads the player through the static
 * instance it sets.
 */
using UnityEngine;

public class MoveBg : MonoBehaviour {
    private static MoveBg instance;
    private Player player;
    [SerializeField]
    private GameObject bg;
    private float speed = 5.0f;

    // Use this for initialization
    void Start() {
        instance = this;

        GameObject goPlayer = GameObject.FindGameObjectWithTag("Player");
        player = goPlayer.GetComponent<Player>();       
    }

    // Update is called once per frame
    void Update() {
        if (!instance.player.death) {
            if (!instance.player.pause) {
                moveLeft(speed);
                moveBgLeft(speed);
                // Speed is updated after both moves, so a new tier applies from the next frame.
                speedByScore(Point.AddPoint(gameObject, 0f, -2f));
            }
        }                    
    }
    /// <summary>
    /// Speed rises by 0.5 for each 100 points, starting at 5.0 and reaching 9.0 at 800; a score of
    /// 250 gives 6.0.
    /// </summary>
    private void speedByScore(float fScore) {
        // Each bound is exclusive, so a score of exactly 100 already gives 5.5.
        if (fScore < 100) {
            speed = 5.0f;
        } else if (fScore < 200) {
            speed = 5.5f;
        } else if (fScore < 300) {
            speed = 6.0f;
        } else if (fScore < 400) {
            speed = 6.5f;
        } else if (fScore < 500) {
            speed = 7.0f;
        } else if (fScore < 600) {
            speed = 7.5f;
        } else if (fScore < 700) {
            speed = 8.0f;
        } else if (fScore < 800) {
            speed = 8.5f;
        } else {
            speed = 9.0f;
        }            
    }
    private void moveLeft(float fSpeed) {
        // At speed 5.0 and 60 frames per second this moves about 0.083 units a frame.
        transform.Translate(Vector3.left * fSpeed * Time.deltaTime);
    }
    private void moveBgLeft(float fSpeed) {
        bg.transform.Translate(Vector3.left * fSpeed * Time.deltaTime);
    }
}
