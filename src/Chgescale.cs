using UnityEngine;

public class Chgescale : MonoBehaviour {

	// Use this for initialization

	int nbr_instance;

	public float scale = 200.0f;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		nbr_instance = CurrentStat.instance.nbrSun + CurrentStat.instance.nbrFeu + CurrentStat.instance.nbrPlume;
		// The two bars stack. Child 1 spans the Sun+Feu share and child 2 only Feu. With Sun 2,
		// Feu 1, Plume 1 and scale 200, the widths are 150 and 50.
		transform.GetChild(1).localScale = new Vector3((float)(CurrentStat.instance.nbrSun+CurrentStat.instance.nbrFeu) / nbr_instance * scale, transform.GetChild(1).localScale.y, 0f);
		transform.GetChild(2).localScale = new Vector3((float)(CurrentStat.instance.nbrFeu) / nbr_instance * scale, transform.GetChild(2).localScale.y, 0f);
	}
}
