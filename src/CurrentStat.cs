/*
 * Holds scene-wide counts of three power kinds (Feu, Plume, Sun) as a singleton that other scripts
 * change through addPower and lessPower. Each frame it calls gameMaster.gameOver if any kind's
 * share of the total is below probaGO.
 */
using UnityEngine;

public class CurrentStat : MonoBehaviour {

	public static CurrentStat instance;
	public int nbrFeu;
	public int nbrPlume;
	public int nbrSun;
	private int nbrTot;
	public float probaGO;

	private void Awake(){
		MakeSingleton();
	}

    void MakeSingleton() {
        if (instance != null) {
            Destroy(gameObject);
        } else {
            instance = this;
        }
    }

	// Use this for initialization
	void Start () {
		nbrSun = 0;
		nbrFeu = 0;
		nbrPlume = 0;
	}
	
	// Update is called once per frame
	void Update () {
		nbrTot = nbrFeu + nbrPlume + nbrSun;
		// Example: Sun 1, Plume 3, Feu 4 and probaGO 0.2 give a Sun share of 0.125, so gameOver is
		// called, and again every frame while that holds. With all counts at 0 each share is NaN
		// and no comparison is true.
		if(nbrSun / (float)nbrTot < probaGO
			|| nbrPlume / (float)nbrTot < probaGO
			|| nbrFeu / (float)nbrTot < probaGO){
			gameMaster.instance.gameOver();
		}
	}

	public void addPower(PowerLauncher.Pouvoir power){
		switch(power){
			case PowerLauncher.Pouvoir.Feu:
				nbrFeu++;
				break;
			case PowerLauncher.Pouvoir.Plume:
				nbrPlume++;
				break;
			case PowerLauncher.Pouvoir.Sun:
				nbrSun++;
				break;
		}

	}

	public void lessPower(PowerLauncher.Pouvoir power){
		switch(power){
			case PowerLauncher.Pouvoir.Feu:
				nbrFeu--;
				break;
			case PowerLauncher.Pouvoir.Plume:
				nbrPlume--;
				break;
			case PowerLauncher.Pouvoir.Sun:
				nbrSun--;
				break;
		}

	}
}
