using UnityEngine;

public class finCredit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Returns to the menu once the credits animator reaches the state END.
		if(this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("END"))
		gameMaster.instance.playMenu();
	}
}
