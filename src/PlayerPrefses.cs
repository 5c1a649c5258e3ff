using UnityEngine;

/// <summary>
/// Empty component; Start and Update are called by Unity but do nothing.
/// </summary>
public class PlayerPrefses : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	


	}

}
