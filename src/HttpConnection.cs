/*
 * Wraps one WWW request in a coroutine. The caller starts sendRequest, waits until IsDone is true,
 * then reads Response. The response body is the reply text re-serialized through JSONObject, and
 * its authenticate value comes from a response header when that header is present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class HttpConnection {

    public HttpConnection()
    {
        IsDone = false;
    }

    public HttpResponse Response { get; private set; }

    public bool IsDone { get; private set; }

    public IEnumerator sendRequest(string url, string requestMethod, Dictionary<string, string> postHeader, string jsonString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        // Supplying a byte body makes WWW send a POST, and the JSON string is encoded as UTF-8
        // first.
        WWW request = new WWW(url, encoding.GetBytes(jsonString), postHeader);
        yield return request;



        JSONObject json = new JSONObject(request.text, false);
        JSONObject jsonHeader = new JSONObject(request.responseHeaders);

        HttpResponse response = new HttpResponse();

        response.body = json.ToString();
        if(jsonHeader.HasField("WWW-AUTHENTICATE")){
            response.authenticate = jsonHeader["WWW-AUTHENTICATE"].ToString();
        }
        // Response is assigned before IsDone flips, so a poller that sees IsDone true always finds
        // a response.
        Response = response;

        IsDone = true;

    }

    public IEnumerator sendRequest(string baseURL,WWWForm form)
    {
        WWW request = new WWW(baseURL,form);
        yield return request;
        JSONObject json = new JSONObject(request.text, false);
        JSONObject jsonHeader = new JSONObject(request.responseHeaders);

        HttpResponse response = new HttpResponse();
        if(json != null){
            response.body = json.ToString();
        }else{
            response.body = "ko co gi";
        }

        // The form overload looks for a different header name than the JSON overload does.
        if(jsonHeader.HasField("WWW-AUTHENTICATEAPI")){
            response.authenticate = jsonHeader["WWW-AUTHENTICATEAPI"].ToString();
        }
        Response = response;

        IsDone = true;

    }
}
