/*
 * Runs one character-select slot: the slot's pad browses characters by triggering animations,
 * joins or leaves with A and B, and starts the game with Y once joined. eth is copied into
 * gameMaster.playerEth every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class choicePerso : MonoBehaviour {

	public int playernb;
	Image img;
	Text txt;
	public Sprite[] sprites;
	int cpt ;
	float lasttime;
	int nbPlayers;
	Animator anim;
	public int eth;
	public bool plusj;
	public bool moinsj;
	bool playerReady;

	public int myController;

	public float cooldown = 0.5f;

	// Use this for initialization
	void Start () {
		lasttime = Time.time;
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// The controller is taken once at least playernb pads have joined: the list only grows and
		// keeps its order. playernb is 1-based.
		if(gameMaster.instance.playercontrollers.Count >= playernb)
			myController = gameMaster.instance.playercontrollers[playernb-1];
		// myController 0 means no pad yet and blocks every pad input below. The stick must pass
		// 0.7 and cooldown seconds must have passed: with cooldown 0.5 and a step at 2.0 s, the
		// next step comes after 2.5 s.
		if(myController != 0 && Input.GetAxis("Horizontal" + myController.ToString())>0.7 && Time.time - lasttime > cooldown){
			lasttime = Time.time;
			anim.SetTrigger("next");
		}
		if(myController != 0 && Input.GetAxis("Horizontal" + myController.ToString())<-0.7 && Time.time - lasttime > cooldown){
			lasttime = Time.time;
			anim.SetTrigger("prev");
		}
		if(myController != 0 && Input.GetButton("A" + myController.ToString())){
			gameMaster.instance.playersIn[playernb-1] = true;
			anim.SetTrigger("A");
			playerReady = true;
		}
		if(myController != 0 && Input.GetButtonDown("B" + myController.ToString())){
			anim.SetTrigger("B");
			gameMaster.instance.playersIn[playernb-1] = false;
			playerReady = false;
		}
		if(myController != 0 && Input.GetButtonDown("Y" + myController.ToString()) && playerReady){
			gameMaster.instance.playGame();
		}
		// JoystickButton2 is button 2 on any pad, so any controller, joined or not, opens the
		// credits.
		if(Input.GetKeyDown(KeyCode.JoystickButton2)){
			gameMaster.instance.playCredits();
		}
		gameMaster.instance.playerEth[playernb-1] = eth;
	}
}
