/*
 * Controls the runner: swipes start a jump or a slide, collisions with the ground and with
 * obstacles drive the animator, and hitting an obstacle ends the run. After death, Update runs its
 * death handling once. It counts deaths in preferences, shows an interstitial every third death
 * and, after a short delay, opens the name-entry or game-over panel through Click.instance.
 * Point's "isHighScore" preference decides which panel opens. Awake also loads an interstitial and
 * shows the banner for the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private UnityEngine.UI.Text txt;
    public float minSwipeDistY;
    public float minSwipeDistX;

    private Vector2 startPos;

    private static readonly string LBL_ANIMATION_RUN = "run";
    private static readonly string LBL_ANIMATION_JUMP = "jump";
    private static readonly string LBL_ANIMATION_DEAD = "dead";
    private static readonly string LBL_ANIMATION_SHRINK = "slide";

    [SerializeField]
    private Animator animator;
    /// <summary>
    /// Public so Point can stop scoring once the player has died.
    /// </summary>
    public bool death = false;
    /// <summary>
    /// Makes the death handling in Update run only once per run.
    /// </summary>
    private bool isDeathOne;

    public bool pause = false;
    public AudioClip deadAudio;
    public AudioClip shrinkAudio;
    public AudioClip jumpAudio;
    private AudioSource audioSource;
    private BoxCollider2D box;
    private Rigidbody2D rig;
    /// <summary>
    /// pY is the height set when a jump starts, and pY1 is the lower height used for sliding and
    /// death.
    /// </summary>
    public float pY = -1.4f;

    public float pY1 = -1.7f;

    [SerializeField]
    private float speedJump = 300F;

    private void Awake()
    {
        Admob.RequestInterstitial();
        Admob.showBanner();
        audioSource = GetComponent<AudioSource>();
        box = GetComponent<BoxCollider2D>();
        rig = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        audioSource.Stop();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "bg")
        {
            // Landing on the ground switches back to run, except when the player is already
            // running or sliding, so a slide is not cut short.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName(LBL_ANIMATION_RUN))
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName(LBL_ANIMATION_SHRINK))
                {
                    animator.SetTrigger(LBL_ANIMATION_RUN);
                }
            }
        }
        if (coll.gameObject.tag == "box")
        {
            // The death and dead-state checks stop a second hit from calling deadAction again.
            if (!death && !animator.GetCurrentAnimatorStateInfo(0).IsName(LBL_ANIMATION_DEAD))
            {
                death = true;
                deadAction();
            }
        }
    }
    private void resultInfo()
    {
        Debug.Log("done");
    }
    IEnumerator delayShowInfoDead(float second)
    {
        yield return new WaitForSeconds(second);
        Click.instance.showInfoDead(GameObject.Find("CanvasMenu"), PlayerPrefs.GetInt("score"));
    }

    IEnumerator delayShowInputName(float second)
    {
        yield return new WaitForSeconds(second);
        Click.instance.showInputName(GameObject.Find("CanvasMenu"));
    }

    // Update is called once per frame
    void Update()
    {
        if (death && !isDeathOne)
        {
            // The "dead" preference counts deaths across sessions. At counts 3, 6, 9 and so on an
            // interstitial is shown, if it has loaded.
            int c = PlayerPrefs.GetInt("dead");
            c += 1;
            if (c % 3 == 0)
            {
                Admob.showInterBanner();
            }
            PlayerPrefs.SetInt("dead", c);
            // The flag is reset here so the next run starts without a high score pending.
            if (PlayerPrefs.GetInt("isHighScore") == 1)
            {
                PlayerPrefs.SetInt("isHighScore", 0);
                StartCoroutine(delayShowInputName(0.2f));
            }
            else
            {
                StartCoroutine(delayShowInfoDead(0.3f));
            }
            isDeathOne = true;
        }
        // Only the first touch is read, and all input is ignored after death.
        if (Input.touchCount > 0 && !death)
        {
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;
                case TouchPhase.Ended:
                    // This is the absolute vertical distance. For example, start y 200 and end y
                    // 80 give 120, and if 120 exceeds minSwipeDistY the negative sign of 80 - 200
                    // makes it a down swipe.
                    float swipeDistVertical = (new Vector3(0f, touch.position.y, 0f) - new Vector3(0f, startPos.y, 0f)).magnitude;
                    // check if the movement was long enough to trigger verically
                    if (swipeDistVertical > minSwipeDistY)
                    {
                        float swipeValue = Mathf.Sign(touch.position.y - startPos.y);

                        if (swipeValue > 0)  //up swipe
                        {
                            Debug.Log("up swipe");
                            // No new jump starts while the jump animation is still playing.
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName(LBL_ANIMATION_JUMP))
                            {
                                jumpAction(speedJump);
                            }
                        }
                        else if (swipeValue < 0)//down swipe
                        {
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName(LBL_ANIMATION_SHRINK))
                            {
                                shrinkAction();
                            }
                            Debug.Log("down swipe");
                        }
                    }

                    // Check if the movement was long enough to trigger horizontal
                    float swipeDistHorizontal = (new Vector3(touch.position.x, 0f, 0f) - new Vector3(startPos.x, 0f, 0f)).magnitude;
                    // Horizontal swipes are only logged. Both checks run, so one swipe can count
                    // as vertical and horizontal at once.
                    if (swipeDistHorizontal > minSwipeDistX)
                    {
                        float swipeValue = Mathf.Sign(touch.position.x - startPos.x);

                        if (swipeValue > 0)  //right swipe
                        {
                            Debug.Log("right swipe");
                        }
                        else if (swipeValue < 0)//left swipe
                        {

                            Debug.Log("left swipe");
                        }
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Snaps to pY, makes the collider tall and narrow (0.79 by 1.53) and pushes up with fSpeed
    /// through the Rigidbody2D. Landing on "bg" then returns the animator to run.
    /// </summary>
    private void jumpAction(float fSpeed)
    {
        playAudio(jumpAudio, 0.9F);
        animator.SetTrigger(LBL_ANIMATION_JUMP);
        Vector3 pos = transform.position;
        pos.y = pY;
        transform.position = pos;
        var collider = GetComponent<Collider2D>() as BoxCollider2D;
        collider.size = new Vector2(0.79F, 1.53F);
        GetComponent<Rigidbody2D>().AddForce(Vector3.up * fSpeed);

    }
    private void leftAction(GameObject objGameObject, float fSpeed)
    {
        objGameObject.GetComponent<Rigidbody2D>().AddForce(Vector3.left * fSpeed);
    }

    /// <summary>
    /// Drops to pY1 and makes the collider wide and low (1.7 by 0.59).
    /// </summary>
    private void shrinkAction()
    {
        playAudio(shrinkAudio, 1.5F);
        animator.SetTrigger(LBL_ANIMATION_SHRINK);
        Vector3 pos = transform.position;
        pos.y = pY1;
        transform.position = pos;
        var collider = GetComponent<Collider2D>() as BoxCollider2D;
        collider.size = new Vector2(1.7F, 0.59F);
    }

    /// <summary>
    /// Uses the same height and collider shape as the slide, together with the dead animation.
    /// </summary>
    private void deadAction()
    {
        playAudio(deadAudio, 1F);
        animator.SetTrigger(LBL_ANIMATION_DEAD);
        Vector3 pos = transform.position;
        pos.y = pY1;
        transform.position = pos;
        var collider = GetComponent<Collider2D>() as BoxCollider2D;
        collider.size = new Vector2(1.7F, 0.59F);

    }
    /// <summary>
    /// Sounds play unless "sound" is 1, the muted value.
    /// </summary>
    private void playAudio(AudioClip audioClip, float volumeScale)
    {
        if (PlayerPrefs.GetInt("sound") != 1)
        {
            audioSource.PlayOneShot(audioClip, volumeScale);
        }
    }
}
