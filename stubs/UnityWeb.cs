// Stand-in for the Unity engine's WWW and WWWForm (UnityEngine), doing real HTTP over .NET's
// HttpClient. The request is made in the constructor; a failed request leaves text "" and never
// throws. HttpClient's proxy setting (HTTP_PROXY) is how a run points the game's host elsewhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WWW
    {
        public string text = "";
        /// <summary>Keys upper-cased, as the engine gives them.</summary>
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

        public WWW(string url, WWWForm form)
        {
            Post(url, new FormUrlEncodedContent(form.fields), new Dictionary<string, string>());
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Post(url, new ByteArrayContent(postData), headers);
        }

        private void Post(string url, HttpContent content, Dictionary<string, string> headers)
        {
            try
            {
                using HttpClient client = new HttpClient();
                using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
                foreach (KeyValuePair<string, string> header in headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    {
                        content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                using HttpResponseMessage response = client.Send(request);
                text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                foreach (var header in response.Headers.NonValidated)
                {
                    responseHeaders[header.Key.ToUpperInvariant()] = header.Value.ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[WWW] " + url + " failed: " + e.Message);
                text = "";
            }
        }
    }
}
