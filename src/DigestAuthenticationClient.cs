/*
 * Builds an HTTP Digest Authorization header from a server challenge. A caller constructs it with
 * a method and uri, and optionally credentials. It then passes the WWW-Authenticate text to
 * setChallenge, which fills realm, qop, nonce and opaque. Last it calls getAuthorization, which
 * embeds the MD5 response computed by getResponse. The nonce count is one static value shared by
 * every instance and raised by each construction.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Security.Cryptography;
public class DigestAuthenticationClient: MonoBehaviour{
	private string realm = string.Empty;
	private string qop= string.Empty;
	private string nonce = string.Empty ;
	private string opaque = string.Empty;
	private string pass = "PASSWORD_PLACEHOLDER";
	private string username =  "accountTest";
	private string cnonce = string.Empty;
	private string uri = string.Empty;
	private string method = string.Empty;
    /// <summary>
    /// nc starts at 1 and each constructor increments it before use, so the first instance hashes
    /// and sends 2.
    /// </summary>
    private static int nc =  1;
	
	public DigestAuthenticationClient(string method, string uri) {
		this.method = method;
		this.uri = uri;
		Guid uuid = Guid.NewGuid();
		// Each instance gets a fresh GUID in hyphenated string form as its client nonce.
		cnonce = uuid.ToString ();
		DigestAuthenticationClient.nc++;
	}
	/// <summary>
	/// The chained constructor runs first, setting cnonce and bumping nc before these credentials
	/// replace the defaults.
	/// </summary>
	public DigestAuthenticationClient(string username, string pass, string method, string uri) :this( method,  uri){
		this.username = username;
		this.pass = pass;
	}

	public string getValue(){
		string str = "realm: " + this.realm + " - qop: " + this.qop + " - nonce: " + this.nonce
			+ " - pass: " +  this.pass
			+ " - username: "+this.username
				+  " - cnonce: " + this.cnonce + " - response: " + this.getResponse()
				+ " - uri: "+ this.uri + " - nc: " + DigestAuthenticationClient.nc
				+ " - method: " +  this.method + " - opaque: " + this.opaque;
		return str ;
	}
		
	public void setChallenge(string str){
		string challenge = str;
		if(str.Length>7)
		{	challenge = str.Substring(7).Replace("\"",string.Empty);
			string[] items = challenge.Split( new char[] {','}); 
			foreach (string item in items) {
				// Splits at the first '=' only, so a value may end in base64 padding; keys are
				// trimmed, values are not.
				string [] keyValue = item.Split(new char[] {'='}, 2);
				if (keyValue.Length == 2){
					// Unknown keys are ignored, and a repeated key keeps its last value.
					switch(keyValue[0].Trim()){
					case "qop":qop = keyValue[1];break;
					case "realm":realm = keyValue[1];break;
					case "nonce":nonce = keyValue[1];break;
					case "opaque":opaque = keyValue[1];break;
						default:break;	
					}
				} 
			}	
		}
	}
	#region Function MD5Hex,getResponse	
		private string MD5Hex(string text) {	
			MD5 md5 = MD5.Create();
			// Bytes come from Encoding.Default; the 16-byte hash becomes 32 lowercase hex
			// characters.
			byte[] hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(text));
			StringBuilder hexStr = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
				hexStr.Append(hash[i].ToString("x2"));
			return hexStr.ToString();
		}
		public string getResponse() {
			string digestKey = this.username + ":" + this.realm + ":" + this.pass;
			string HA1 = MD5Hex(digestKey);
			string A2 = this.method + ":" + this.uri;
			string HA2 = MD5Hex(A2);
			// nc is written in plain decimal here, for example "2", with no zero padding.
			string digestKey2 = HA1 + ":" + this.nonce + ":" + DigestAuthenticationClient.nc + ":" + this.cnonce + ":" + this.qop + ":" + HA2;
			return MD5Hex(digestKey2);
		}
	#endregion 
	
	/// <summary>
	/// Call setChallenge first, or realm, nonce, qop and opaque go out empty; nc here matches
	/// the value hashed in getResponse.
	/// </summary>
	public string getAuthorization(){
		string author = string.Empty;
		author += "Digest";
		author += " ";
		author += "username=" + this.username;
		author += ", ";
		author += "realm=" + this.realm;
		author += ", ";
		author += "nonce=" + this.nonce;
		author += ", ";
		author += "uri=" + this.uri;
		author += ", ";
		author += "qop=" + this.qop;
		author += ", ";
		author += "nc=" + DigestAuthenticationClient.nc;
		author += ", ";
		author += "cnonce=" + this.cnonce;
		author += ", ";
		author += "response=" + this.getResponse();
		author += ", ";
		author += "opaque=" + this.opaque;
		return author;
	}
}
