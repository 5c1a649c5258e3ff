using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RequestData : MonoBehaviour  {


		static string auth = "Authorization";

		/// <summary>
		/// True only for text longer than 7 characters whose first six, after trimming and removing
		/// quotes, read "digest" in any case.
		/// </summary>
		static bool checkDigest(string str){
			bool result = false;
				if(str.Length>7 && str.Trim().Replace("\"",string.Empty).ToLower().Substring(0,6)=="digest")
				{
					result = true;
				}
			return result;
		}

		/// <summary>
		/// Sends once to get the challenge, then resends with credentials. headerData must be
		/// non-null and must not already hold Authorization, or Add throws.
		/// </summary>
		public static IEnumerator getData(MonoBehaviour be, string userName, string pass, string host, string uri, string requestMethod,string setContentType,Dictionary<string, string> headerData ,string requestContent ){
			string url = host + uri;
		
			HttpConnection httpConnection = new HttpConnection();
			
			// This static method owns no MonoBehaviour, so the caller's component runs the request
			// while IsDone is polled below.
			be.StartCoroutine(httpConnection.sendRequest(url,requestMethod ,headerData,requestContent));

			// wait while the HttpConnection sends the request and parses the response
			while (!httpConnection.IsDone) { yield return null; }
			
			HttpResponse response = httpConnection.Response;
			if(response.authenticate != null && checkDigest(response.authenticate))
			{
				string digestChallenge = response.authenticate.Trim ();
				 // The hashed uri is "/" + uri, so uri is passed without its leading slash.
				 DigestAuthenticationClient da = new DigestAuthenticationClient(userName, pass, requestMethod, "/" + uri);
				 da.setChallenge (digestChallenge);

				headerData.Add(auth,da.getAuthorization());
				
				httpConnection = new HttpConnection();
				// this calls our HttpConnection coroutine function,
				// that actually performs the HTTP request.
				be.StartCoroutine(httpConnection.sendRequest(url,requestMethod ,headerData,requestContent));
				
				// wait while the HttpConnection sends the request and parses the response
				while (!httpConnection.IsDone) { yield return null; }
				
				HttpResponse responseSecond = httpConnection.Response;
				Debug.Log("body author: "+ responseSecond.body);

			} else {
				Debug.Log("false: ");
			}
			Debug.Log("body: "+ response.body);
			Debug.Log("header: "+ response.authenticate);

		}

	
	 /// <summary>
	 /// Form variant: a throwaway POST with a dummy field fetches the challenge, and credentials
	 /// are sent as a form field named Authorization.
	 /// </summary>
	 public static IEnumerator getData(MonoBehaviour be, string userName, string pass, string host, string uri,WWWForm form, UnityEngine.Events.UnityAction onWriteFileCompleted ){
		//first request de nhan param header

		WWWForm formFirst = new WWWForm();
		formFirst.AddField ("key", "value");

		string url =  host + uri;

		HttpConnection httpConnection = new HttpConnection();
		// this calls our HttpConnection coroutine function,
		// that actually performs the HTTP request.
		be.StartCoroutine(httpConnection.sendRequest(url,formFirst));

		// wait while the HttpConnection sends the request and parses the response
		while (!httpConnection.IsDone) { yield return null; }
		
		HttpResponse response = httpConnection.Response;
			Debug.Log("body author11111: "+ response.authenticate);
	
			if(response.authenticate != null && checkDigest(response.authenticate))
			{

			string digestChallenge = response.authenticate.Trim ();

			// Method is fixed to POST because both requests send a form, and the hash must use the
			// same verb.
			DigestAuthenticationClient da = new DigestAuthenticationClient(userName, pass, "POST", "/" + uri);
			da.setChallenge (digestChallenge);

			form.AddField (auth, da.getAuthorization());
		
			httpConnection = new HttpConnection();
			// this calls our HttpConnection coroutine function,
			// that actually performs the HTTP request.
			be.StartCoroutine(httpConnection.sendRequest(url,form));

			// wait while the HttpConnection sends the request and parses the response
			while (!httpConnection.IsDone) { yield return null; }

			HttpResponse responseSecond = httpConnection.Response;
			// Stored under "listRank" before the callback so the callback can read it; with no
			// challenge nothing is stored and the callback never runs.
			PlayerPrefs.SetString("listRank",responseSecond.body);

			// onWriteFileCompleted must not be null here.
			onWriteFileCompleted ();
			Debug.Log("body author: "+ responseSecond.body);
			
			} else {
				Debug.Log("false: ");
			}
		
	}
}
