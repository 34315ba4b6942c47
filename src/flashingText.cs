using UnityEngine;
using UnityEngine.UI;

public class flashingText : MonoBehaviour {

	public float timer;

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// The cycle lasts one second: the text turns on at 0.5 and off at 1, then the timer
		// restarts.
		if (timer >= 0.5) {
			this.GetComponent<Text> ().enabled = true;
		}
		if (timer >= 1) {
			this.GetComponent<Text> ().enabled = false;
			timer = 0f;
		}
		// Only button 1 leaves this screen, from any pad.
		if (Input.GetKeyDown (KeyCode.JoystickButton1)) {
			transform.parent.GetChild(0).GetComponent<Text> ().text = "Loading ...";
			this.GetComponent<Text> ().text = "Please Wait";
            gameMaster.instance.playMenu();
		}
	}
}
