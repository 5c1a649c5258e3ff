// The start's scenes: what the engine's scene files would hold, laid out in code with the objects,
// names, tags, components and set fields that the scripts look up, and nothing more. Panels start
// where the scripts hide them; audio clips are blank named placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each layout runs inside the scene load after Engine.objects has been replaced, and every
/// GameObject adds itself to that list when made, which is how the objects Make creates become the
/// scene.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Scripts can load a scene by index or by these names; SceneManager.LoadScene(string)
        // looks the name up among these entries.
        SceneManager.AddScene(0, "start", StartScene);
        SceneManager.AddScene(1, "play", PlayScene);
        SceneManager.AddScene(2, "rank", RankScene);
        // The row prefab is built outside any scene; Resources.Add then takes it and its three
        // Text children out of Engine.objects, so GameObject.Find and the frame loop never see
        // them, and each Instantiate copies the whole tree.
        GameObject row = Make("row", 0, 0, typeof(Image));
        foreach (string part in new[] { "stt", "name", "score" })
        {
            Make(part, 0, 0, typeof(Text)).transform.parent = row.transform;
        }
        Resources.Add("prefabs/row", row);
    }

    /// <summary>
    /// The position is a world position set before any parenting, and the parent setter keeps world
    /// positions, so box at (10, -0.8) placed under bgBox at (10, -0.8) ends with the local offset
    /// (0, 0, 0).
    /// </summary>
    private static GameObject Make(string name, float x, float y, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, components);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>Sets a field as the scene file would, [SerializeField] private ones included.</summary>
    private static void Set(object script, string field, object value)
    {
        // GetField with these flags finds private fields declared by the script's own class, but
        // not private ones declared by a base class.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    private static void StartScene()
    {
        GameObject canvasInfoExit = Make("canvasInfoExit", 20, 0);
        // The scripts on this object share its single AudioSource, which GetComponent<AudioSource>
        // returns to each of them.
        GameObject main = Make("StartController", 0, 0, typeof(StartController), typeof(Click), typeof(SoundMute), typeof(BgAudio), typeof(Admob), typeof(AudioSource));
        main.GetComponent<StartController>().clickAudio = new AudioClip("click");
        main.GetComponent<Click>().clickAudio = new AudioClip("click");
        Set(main.GetComponent<Click>(), "canvasInfoExit", canvasInfoExit);
        main.GetComponent<BgAudio>().bgAudio = new AudioClip("music");
        Make("btnSound", 6, 4, typeof(Image));
        Make("btnMute", 6, 4, typeof(Image));
        Make("loadLv2Close", 0, 0, typeof(Animator));
    }

    private static void PlayScene()
    {
        GameObject playerObject = Make("Player", -4, -1.4f, typeof(Player), typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D), typeof(Rigidbody2D));
        playerObject.tag = "Player";
        Player player = playerObject.GetComponent<Player>();
        Set(player, "animator", playerObject.GetComponent<Animator>());
        player.minSwipeDistX = 100;
        player.minSwipeDistY = 100;
        player.jumpAudio = new AudioClip("jump");
        player.shrinkAudio = new AudioClip("slide");
        player.deadAudio = new AudioClip("dead");
        Make("Point", 0, 4, typeof(Point), typeof(Text));
        GameObject world = Make("World", 0, 0, typeof(MoveBg));
        Set(world.GetComponent<MoveBg>(), "bg", Make("bg", 0, 0));
        GameObject bgBox = Make("bgBox", 10, -0.8f, typeof(BoxCollider2D));
        bgBox.tag = "bgBox";
        // Because a child's position adds its parent's, moving World carries bgBox, box and
        // bgCheck along with it.
        bgBox.transform.parent = world.transform;
        GameObject box = Make("box", 10, -0.8f, typeof(BoxCollider2D));
        box.tag = "box";
        box.transform.parent = bgBox.transform;
        // Listing RectTransform makes it this object's transform in place of a plain Transform.
        GameObject bgCheck = Make("bgCheck", 0, 0, typeof(RectTransform), typeof(BoxCollider2D));
        bgCheck.tag = "bgCheck";
        bgCheck.transform.parent = world.transform;
        Make("ground", 0, -2.5f, typeof(BoxCollider2D)).tag = "bg";
        Make("LoopBox", -12, 0, typeof(LoopBox), typeof(BoxCollider2D));
        Make("Main Camera", 0, 0, typeof(MoveByPlayer));
        GameObject controller = Make("Controller", 0, 0, typeof(Click), typeof(BackInPlay), typeof(AudioSource));
        controller.GetComponent<Click>().clickAudio = new AudioClip("click");
        controller.GetComponent<BackInPlay>().clickAudio = new AudioClip("click");
        Make("CanvasPause", 0, 0);
        Make("CanvasBlack", 0, 100);
        Make("PanelBtnPause", 7, 4);
        Make("CanvasMenu", 0, 100);
        Make("fieldName", 0, 0, typeof(InputField));
        Make("pointWhenDead", 0, 0, typeof(Text)).tag = "pointWhenDead";
        Make("loadLv2Close", 0, 0, typeof(Animator));
    }

    private static void RankScene()
    {
        Make("Rank", 0, 0, typeof(Rank));
        Make("yourHighScore", 0, 4, typeof(Text));
        Make("loadingInRank", 0, 0);
        Make("canvasInfoLoadDataFalse", 20, 0);
        GameObject back = Make("Back", 0, 0, typeof(Back), typeof(AudioSource));
        back.GetComponent<Back>().clickAudio = new AudioClip("click");
        // "start" matches the name scene 0 is registered under in Register.
        Set(back.GetComponent<Back>(), "lblLevelToBack", "start");
        GameObject click = Make("Click", 0, 0, typeof(Click), typeof(AudioSource));
        click.GetComponent<Click>().clickAudio = new AudioClip("click");
        Make("loadLv2Close", 0, 0, typeof(Animator));
    }
}
