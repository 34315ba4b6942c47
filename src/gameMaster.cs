/*
 * Keeps game-wide state as a singleton that survives scene loads: per-slot arrays for four
 * players, the pads that have joined in join order, and scene switching. Pads join from any scene
 * by pressing button 0. On the first frame of the main scene after a load, it shows the joined
 * players, hands them their eth and pads, and prepares a hidden game-over panel that gameOver
 * reveals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class gameMaster : MonoBehaviour {

	public static gameMaster instance;
	public Transform players;
	public Transform npc;
	public int[] score;
	public int nbPlayers;
	public bool[] playersIn;
	public int[] playerEth;
	public GameObject gameOverPanel;
	private GameObject myGOPanel;
	public AudioMixer mix;
	public List<int> playercontrollers;
	private bool mainStartup = true;
	
	private void Start(){
		MakeSingleton();
		score = new int[4];
		playersIn = new bool[4];
		playerEth = new int[4];

		mix.GetFloat("VolumeOfEffects",out _);

		playercontrollers = new List<int>();
	}

    private void Update(){
        Scene activeScene  = SceneManager.GetActiveScene();
		if(activeScene.name == "main"){
	    	// mainStartup starts true and playGame sets it again, so this setup runs once per load
	    	// of main.
	    	if(mainStartup){
	    		mainStartup = false;
            
	            myGOPanel = Instantiate(gameOverPanel);
	            myGOPanel.SetActive(false);
	            
	    
	            // Slot i gets playersIn[i], playerEth[i] and, if at least i+1 pads have joined,
	            // the i-th joined pad: with pads 3 and 1 joined in that order, slot 0 uses pad 3
	            // and slot 1 uses pad 1.
	            for(int i = 0; i<4; i++){
					players.GetChild(i).gameObject.SetActive(playersIn[i]);
					players.GetChild(i).gameObject.GetComponent<PlayerPowerManager>().eth = playerEth[i];
					if(i < playercontrollers.Count)
						players.GetChild(i).GetComponent<MovePlayer>().controllernb = playercontrollers[i];
	            }

		        mix.SetFloat("VolumeOfEffects",0);
				mix.GetFloat("VolumeOfEffects",out float f);
				print(f);
	        }

	        if(Input.GetKeyDown(KeyCode.JoystickButton7)){
	            playMenu();
	        }
			Transform[] shownTransforms = players.GetComponentsInChildren<Transform>(false);
	        if(shownTransforms.GetLength(0) == 0)
	        {
	            gameOver();
	        }
        }


		// JoystickButton0 is button 0 on any pad and only gates the checks. Each numbered key then
		// identifies the pad, and Contains keeps each pad number once, so list order is join
		// order.
		if(Input.GetKey(KeyCode.JoystickButton0)){
			if(Input.GetKey(KeyCode.Joystick1Button0) && !(playercontrollers.Contains(1))){
				playercontrollers.Add(1);}
			if(Input.GetKey(KeyCode.Joystick2Button0) && !(playercontrollers.Contains(2))){
				playercontrollers.Add(2);}
			if(Input.GetKey(KeyCode.Joystick3Button0) && !(playercontrollers.Contains(3))){
				playercontrollers.Add(3);}
			if(Input.GetKey(KeyCode.Joystick4Button0) && !(playercontrollers.Contains(4))){
				playercontrollers.Add(4);}
			if(Input.GetKey(KeyCode.Joystick5Button0) && !(playercontrollers.Contains(5))){
				playercontrollers.Add(5);}
			if(Input.GetKey(KeyCode.Joystick6Button0) && !(playercontrollers.Contains(6))){
				playercontrollers.Add(6);}
			if(Input.GetKey(KeyCode.Joystick7Button0) && !(playercontrollers.Contains(7))){
				playercontrollers.Add(7);}
			if(Input.GetKey(KeyCode.Joystick8Button0) && !(playercontrollers.Contains(8))){
				playercontrollers.Add(8);}
		}



	}
    public void playGame()
    {
    	mainStartup = true;	
        print("load");
		SceneManager.LoadScene("main");
	
    }
    public void playMenu()
    {
        SceneManager.LoadScene("Menu2");
    }
	public void playCredits(){
		SceneManager.LoadScene("credits");
	}
	public void gameOver(){
		myGOPanel.SetActive(true);
	}

	public void winnerIs(int player){
		switch(player){
			default:
				break;
		}
	}
	/// <summary>
	/// A later copy destroys its own object, so the first instance and its lists carry over between
	/// scenes.
	/// </summary>
	void MakeSingleton() {
        if (instance != null) {
            Destroy(gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
