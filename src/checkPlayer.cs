using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it adds no per-frame work.
/// </summary>
public class checkPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
