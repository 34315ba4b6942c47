using UnityEngine;

public class displayPlayer : MonoBehaviour {

	// Use this for initialization

	public float delay;

	private float timer;
	/// <summary>
	/// The start time is recorded here, so the delay counts from the first frame.
	/// </summary>
	void Start () {
		timer = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - timer > delay){
			Destroy(this.gameObject);
		}
	}
}
