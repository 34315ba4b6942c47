/*
 * Registers its own transform as gameMaster's npc parent, then spawns number copies of IAprefab as
 * children at random points in the box ±xMax by ±yMax and calls Init_eth on each one's
 * PlayerPowerManager.
 */
using UnityEngine;

public class IAGen : MonoBehaviour {

	public GameObject IAprefab;
	public int number;

	public float xMax;
	public float yMax;
	void Start () {
		gameMaster.instance.npc = this.transform;
		for(int i=0; i<number; i++){
			Vector2 Pos = new Vector2(Random.Range(-xMax, xMax), Random.Range(yMax, -yMax));
			GameObject gIA = Instantiate(IAprefab, Pos, Quaternion.identity, transform);
			gIA.GetComponent<PlayerPowerManager>().Init_eth();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
