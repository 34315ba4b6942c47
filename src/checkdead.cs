/*
 * While dead is set, lays the character on its side each frame and turns off PlayerPowerManager,
 * MovePlayer, physics movement and all child animators, leaving it frozen.
 */
using UnityEngine;

public class checkdead : MonoBehaviour {

	public bool dead;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(dead)
        {
			transform.eulerAngles = new Vector3(0, 0, 90);
            this.GetComponent<PlayerPowerManager>().enabled = false;
            this.GetComponent<MovePlayer>().enabled = false;
            this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
			foreach(Animator a in this.GetComponentsInChildren<Animator>())
			{
				a.enabled = false;
			}
            
        }
	}
}
