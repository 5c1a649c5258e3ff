using UnityEngine;

/// <summary>
/// author holds the WWW-Authenticate challenge; callers treat null as no challenge.
/// </summary>
public class HttpResponse  {
	public string author; 	//  = www-Authenticate
	public string body;
}
