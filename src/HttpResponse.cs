using UnityEngine;

/// <summary>
/// authenticate holds the WWW-Authenticate challenge; callers treat null as no challenge.
/// </summary>
public class HttpResponse  {
	public string authenticate;
	public string body;
}
