/*
 * Builds the form for the two leaderboard calls. Saving posts the device id, score and name to
 * Config.URI, and listing posts a placeholder field to Config.URI_LIST. Both run
 * RequestData.getData as a coroutine on the caller's MonoBehaviour and pass the completion
 * callback through.
 */
using UnityEngine;
using UnityEngine.Events;

public class SaveRank{
    

    public static void saveHighScore(MonoBehaviour be, string name,int score, UnityAction onWriteFileCompleted){
        WWWForm form = new WWWForm();
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("score", score);
        form.AddField("name", name);

        string requestURL = Config.URI;

        // Because the coroutine runs on be, it stops if that object is destroyed or deactivated
        // before the reply arrives.
        be.StartCoroutine(RequestData.getData(be, Config.USER_NAME, Config.PASS,Config.HOST, requestURL, form, onWriteFileCompleted));
    
    }

    public static void listHighScore(MonoBehaviour be, UnityAction onWriteFileCompleted){
        WWWForm form = new WWWForm();
        form.AddField("default","default");

        string requestURL = Config.URI_LIST;

        be.StartCoroutine(RequestData.getData(be, Config.USER_NAME, Config.PASS,Config.HOST, requestURL, form, onWriteFileCompleted));
    }

}
