/*
 * Fills a leaderboard screen. On start it shows the locally stored best score, asks SaveRank for
 * the server list and arms a 12-second timeout. When the callback resultInfo runs, it sets isload,
 * hides the loading indicator and builds one row per JSON entry. If the timeout fires while isload
 * is still false, the indicator is hidden and a failure panel is shown instead. Panels are shown
 * and hidden by moving their x position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Tapjoy;
public class Rank : MonoBehaviour
{
    private bool isload;
    private Text txt;
    private GameObject objLoading;

    void Start()
    {
        StartCoroutine(delayIsload(12));
        _showHighScore();
        SaveRank.listHighScore(this,resultInfo);
    }

    /// <summary>
    /// isload is checked only once. A reply that arrives after the timeout still builds the rows,
    /// but the failure panel stays where it was moved.
    /// </summary>
    private IEnumerator delayIsload(float second){
        yield return new WaitForSeconds(second);
        if (!isload)
		{
            _hideLoading();
            _showNotLoadDataRank();
		}
    }

    private void _showHighScore(){
        GameObject obj = GameObject.Find("yourHighScore");
        if(obj != null){
            txt = obj.GetComponent<Text>();
            // GetInt returns 0 when HighScore was never saved, so the label then reads 0 m.
            txt.text = "Your High Score: "+PlayerPrefs.GetInt("HighScore") + " m";    
        }
    }

    private void _hideLoading(){
        GameObject obj = GameObject.Find("loadingInRank");
        if (obj != null)
        {
            Vector3 nextPosition = obj.transform.position;
            nextPosition.x = -15;
            obj.transform.position = nextPosition;
        }
    }
    private void _showNotLoadDataRank()
    {
        
        GameObject obj = GameObject.Find("canvasInfoLoadDataFalse");
        if (obj != null)
        {
            Vector3 nextPosition = obj.transform.position;
            nextPosition.x = 0;
            obj.transform.position = nextPosition;
        } 
        
    }

    private void resultInfo()
    {
        _hideLoading();
        isload = true;
        Debug.Log(" list rank 111" + PlayerPrefs.GetString("listRank"));
        // The list is read from the listRank preference rather than passed in, so it must already
        // be stored there when this callback runs.
        addListRank(PlayerPrefs.GetString("listRank"));
    }

    public void addListRank(string strArrayJson){
        JSONObject jsonObjectArray = new JSONObject(strArrayJson, false);
        if(jsonObjectArray.IsArray){  
            int lenght = jsonObjectArray.Count;
            GameObject obj = Resources.Load<GameObject>("prefabs/row");  
            if(obj != null){
                // The rank number comes from array position, not from the data, so rows follow the
                // server's order. For example, index 0 with score "250" becomes a row reading 1
                // and 250 m.
                for(int i = 0; i < lenght; i++){
                    // These defaults are used only when a field is missing.
                    string stt = (i+1).ToString();
                    string name = "default";
                    string score = "1000";
                    if (jsonObjectArray[i].HasField("name"))
                    {
                        // ToString on a string field keeps its JSON quotes, which Replace strips.
                        name = jsonObjectArray[i]["name"].ToString().Replace("\"", string.Empty);
                    }                     
                    if (jsonObjectArray[i].HasField("score"))
                    {
                        score = jsonObjectArray[i]["score"].ToString().Replace("\"", string.Empty);
                    }   
                    bool isDevice = false;
                    string _id = string.Empty;                    
                    if (jsonObjectArray[i].HasField("device_id"))
                    {
                        _id = jsonObjectArray[i]["device_id"].ToString().Replace("\"", string.Empty);
                    } 
                    // A row is highlighted when its device_id equals this device's identifier, the
                    // same value saveHighScore sends.
                    if(_id == SystemInfo.deviceUniqueIdentifier){
                        isDevice = true;
                    }
                    addRank(obj,stt,name,score,isDevice);
                }
            }
        }else{
            Debug.Log("not IsArray");
        }
    }

    private void addRank(GameObject _obj,string _stt,string _name,string _score,bool _isDevice){
        try
        {
            GameObject rank = Instantiate(_obj);
            // Setting transform.parent keeps world scale, so localScale is reset to one to match
            // the container.
            rank.transform.parent = this.transform;
            rank.transform.localScale = Vector3.one;

            txt = rank.transform.Find("stt").GetComponent<Text>();
            txt.text = _stt;

            txt = rank.transform.Find("name").GetComponent<Text>();
            txt.text = _name;

            txt = rank.transform.Find("score").GetComponent<Text>();
            txt.text = _score + " m";

            if(_isDevice){
                Image image = rank.GetComponent<Image>();
                image.color = new Color(0.9f, 0.5f, 0.6f, 0.9f);
            }
        }catch(System.Exception e){
            Debug.Log("error " + e.Data);
        }
    }
}
