// The host's part: starts the game, feeds the pads from standard input, steps the frames and
// prints what the screen would show after each wait.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	public static void Main(){
		// The invariant culture makes float.Parse read "0.5" and the "0.00" formats write a dot,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// A fixed seed makes the same input give the same report.
		Scenes.Boot(7);
		string line;
		while((line = Console.ReadLine()) != null){
			// Text after '#' is dropped and runs of spaces collapse, so "press 1 A  # start" gives
			// press, 1, A; a line with only a comment is skipped.
			string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(w.Length == 0)
				continue;
			switch(w[0]){
				case "press": Input.Press(int.Parse(w[1]), Button(w[2])); break;
				case "release": Input.Release(int.Parse(w[1]), Button(w[2])); break;
				case "stick": Input.SetStick(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
				// The wait is rounded to whole frames, so "wait 0.5" runs 25 frames of 0.02 s,
				// then prints the report.
				case "wait": Engine.Run(float.Parse(w[1])); Console.Write(Report()); break;
				default: Console.WriteLine("? " + line); break;
			}
		}
	}

	static int Button(string b){
		int i = "ABXY".IndexOf(b);
		// A single letter of ABXY gives its index, so "Y" gives 3; any other word must be a
		// number, and the length check keeps "AB" from counting as A.
		return b.Length == 1 && i >= 0 ? i : int.Parse(b);
	}

	// Standing, stunned (its powers off for now) or down (its own script off for good).
	static string State(Behaviour mover){
		// The mover's own flag is checked first, so a down character reads down whatever its
		// powerActor holds.
		return !mover.enabled ? "down" : mover.GetComponentInChildren<powerActor>().enabled ? "standing" : "stunned";
	}

	public static string Report(){
		string scene = SceneManager.GetActiveScene().name;
		StringBuilder s = new StringBuilder($"-- {Time.time:0.00} s, scene {scene}\n");
		if(scene == "title")
			foreach(Text t in Object.FindObjectsOfType<Text>())
				s.Append($"  {t.name}: \"{t.text}\"{(t.enabled ? "" : " (off)")}\n");
		if(scene == "Menu2")
			foreach(choicePerso c in Object.FindObjectsOfType<choicePerso>())
				s.Append($"  slot {c.playernb}: pad {c.myController}, {(gameMaster.instance.playersIn[c.playernb - 1] ? "in" : "out")}, "
					+ $"{(c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Ready") ? "ready" : "not ready")}, eth {c.eth}\n");
		if(scene == "main"){
			CurrentStat st = CurrentStat.instance;
			// This takes the first Chgescale found, so the main scene must hold one; children 1
			// and 2 give the bar's two lengths, rounded to whole units.
			Transform bar = Object.FindObjectsOfType<Chgescale>()[0].transform;
			s.Append($"  Sun {st.nbrSun}, Feu {st.nbrFeu}, Plume {st.nbrPlume}; bar {bar.GetChild(1).localScale.x:0}/{bar.GetChild(2).localScale.x:0}; "
				+ $"game over {(Object.FindObjectsOfType<Image>().Length > 0 ? "SHOWN" : "hidden")}\n");
			foreach(MovePlayer p in Object.FindObjectsOfType<MovePlayer>()){
				powerActor a = p.GetComponentInChildren<powerActor>();
				Vector3 at = p.transform.position;
				s.Append($"  player {p.playernb}: pad {p.controllernb}, eth {p.GetComponent<PlayerPowerManager>().eth}, at ({at.x:0.0}, {at.y:0.0}), "
					+ $"body {a.currPowers[PowerLauncher.Accessoire.Corps]}, legs {a.currPowers[PowerLauncher.Accessoire.Jambe]}, {State(p)}\n");
			}
			IAPerso[] npcs = Object.FindObjectsOfType<IAPerso>();
			int count(string state) => npcs.Count(n => State(n) == state);
			s.Append($"  NPCs: {count("standing")} standing, {count("stunned")} stunned, {count("down")} down\n");
			string[] effects = Effects();
			if(effects.Length > 0)
				s.Append($"  effects: {string.Join(", ", effects)}\n");
		}
		string[] sounds = Sounds();
		if(sounds.Length > 0)
			s.Append($"  sounds: {string.Join(", ", sounds)}\n");
		return s.ToString();
	}

	// The objects whose timed removal (displayPlayer, autodestruction, autodestroy) is still to come.
	public static string[] Effects(){
		return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is displayPlayer || b is autodestruction || b is autodestroy).Select(b => b.name).ToArray();
	}

	// The sounds played since the last call.
	public static string[] Sounds(){
		AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
		// Every clip played since the last report is listed, a repeat once per play, and the lists
		// are then emptied so the next report shows only new sounds.
		string[] names = sources.SelectMany(a => a.played).Select(c => c.name).ToArray();
		foreach(AudioSource a in sources)
			a.played.Clear();
		return names;
	}
}
