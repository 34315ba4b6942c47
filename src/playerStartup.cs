using UnityEngine;

public class playerStartup : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Whichever player starts last stays registered, and gameMaster.instance must already be
        // set.
        gameMaster.instance.players = transform;
	}

}
