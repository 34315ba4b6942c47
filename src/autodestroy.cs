using UnityEngine;

/// <summary>
/// Removes this component once every particle, in this system and its child systems, has died.
/// </summary>
public class autodestroy : MonoBehaviour {

	private ParticleSystem part;
	// Use this for initialization
	void Start () {
		part = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!part.IsAlive()){
			Destroy(this);
		}
	}
}
