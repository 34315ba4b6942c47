using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in and the game's singletons are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh through the example's scene builders and drives it with pads and frames.
static class Play {

	public static void Boot(){
		Engine.Reset();
		gameMaster.instance = null;
		CurrentStat.instance = null;
		MonoBehaviour.log = TextWriter.Null;
		Scenes.Boot(7);
		Engine.Step();
	}

	public static string Scene => SceneManager.GetActiveScene().name;

	public static T[] All<T>() => UnityEngine.Object.FindObjectsOfType<T>();

	// Holds the button down for one frame.
	public static void Tap(int pad, int button){
		Input.Press(pad, button);
		Engine.Step();
		Input.Release(pad, button);
	}

	// The pads join on the title, the last one moves its portrait on once in Menu2, all get ready
	// and the first one's Y starts main.
	public static MovePlayer[] Match(params int[] pads){
		Boot();
		foreach(int p in pads) Tap(p, 0);
		Tap(1, 1);
		Engine.Run(0.6f);
		Input.SetStick(pads[pads.Length - 1], 1, 0);
		Engine.Step();
		Input.SetStick(pads[pads.Length - 1], 0, 0);
		foreach(int p in pads) Tap(p, 0);
		Tap(pads[0], 3);
		Engine.Run(0.1f);
		return All<MovePlayer>();
	}

	// Holds every NPC still, puts the first ones at the given places and the rest far off the field.
	public static IAPerso[] Place(params Vector3[] at){
		IAPerso[] npcs = All<IAPerso>();
		for(int i = 0; i < npcs.Length; i++){
			npcs[i].probaPouvoir = 0;
			npcs[i].force = 0;
			npcs[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
			npcs[i].transform.position = i < at.Length ? at[i] : new Vector3(0, 1000 + 10 * i, 0);
		}
		return npcs;
	}

	public static bool Standing(Component c) => c.GetComponentInChildren<powerActor>().enabled;

	public static PowerLauncher.Pouvoir Power(Component c, PowerLauncher.Accessoire part)
		=> c.GetComponentInChildren<powerActor>().getPouvoirFromAccessoire(part);

	public static int Total => CurrentStat.instance.nbrSun + CurrentStat.instance.nbrFeu + CurrentStat.instance.nbrPlume;
}
