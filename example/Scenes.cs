// The host's part: builds in code what each of the game's four scenes holds, in place of the
// engine's scene files, with the components and values that the scripts read.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	public static readonly AudioClip death = new AudioClip("death"), swap = new AudioClip("swap"), wall = new AudioClip("wall");

	// Seeds Random, registers the four scenes and loads the title, the first scene.
	public static void Boot(int seed){
		Random.InitState(seed);
		SceneManager.Register("title", Title);
		SceneManager.Register("Menu2", Menu);
		SceneManager.Register("credits", Credits);
		SceneManager.Register("main", Match);
		SceneManager.LoadScene("title");
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0){
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static void Title(){
		gameMaster gm = Make("gameMaster").AddComponent<gameMaster>();
		gm.gameOverPanel = GameObject.Prefab("GameOverPanel");
		gm.gameOverPanel.AddComponent<Image>();
		gm.mix = new AudioMixer();
		gm.mix.exposed["VolumeOfEffects"] = -10;
		Transform canvas = Make("Canvas").transform;
		Make("Title", canvas).AddComponent<Text>().text = "BUMP & SWAP";
		GameObject prompt = Make("Prompt", canvas);
		Text t = prompt.AddComponent<Text>();
		t.text = "Press B";
		t.enabled = false;
		prompt.AddComponent<flashingText>();
	}

	static void Menu(){
		for(int n = 1; n <= 4; n++){
			GameObject g = Make("Slot" + n, null, 4 * n - 10, 0);
			Animator anim = g.AddComponent<Animator>();
			choicePerso slot = g.AddComponent<choicePerso>();
			slot.playernb = n;
			// What the portrait's clips do: next and prev move eth round 0, 1, 2; A and B show it ready or not.
			anim.onTrigger = trigger => {
				if(trigger == "next") slot.eth = (slot.eth + 1) % 3;
				if(trigger == "prev") slot.eth = (slot.eth + 2) % 3;
				if(trigger == "A" || trigger == "B") anim.state = trigger == "A" ? "Ready" : "Idle";
			};
		}
	}

	static void Credits(){
		GameObject g = Make("Credits");
		g.AddComponent<Animator>();
		g.AddComponent<finCredit>();
		g.AddComponent<creditsRoll>().length = 3;
	}

	// CurrentStat comes first, so its Start zeroes the counts before IAGen's NPCs add theirs.
	static void Match(){
		Make("CurrentStat").AddComponent<CurrentStat>().probaGO = 0.15f;
		Transform players = Make("Players").AddComponent<playerStartup>().transform;
		for(int i = 0; i < 4; i++){
			GameObject p = Character(Make("Player" + (i + 1), players, i % 2 * 6 - 3, 2 - i / 2 * 4), "Player");
			MovePlayer mp = p.AddComponent<MovePlayer>();
			mp.playernb = i + 1;
			mp.deathSound = death;
			mp.volumeDeath = 1;
			mp.cooldownStuned = 2;
			p.AddComponent<checkdead>();
			p.SetActive(false);
		}
		IAGen gen = Make("IAGen").AddComponent<IAGen>();
		gen.number = 16;
		gen.xMax = 8;
		gen.yMax = 5;
		gen.IAprefab = Character(GameObject.Prefab("PNJ"), "PNJ");
		gen.IAprefab.GetComponent<Rigidbody2D>().drag = 3;
		IAPerso ia = gen.IAprefab.AddComponent<IAPerso>();
		ia.range = 4;
		ia.minDist = 0.3f;
		ia.force = 3;
		ia.probaPouvoir = 0.0005f;
		ia.probaWait = 0.01f;
		ia.probaChangeDir = 0.005f;
		ia.esperanceWait = 60;
		ia.varianceWait = 400;
		ia.deathSound = death;
		ia.volumeDeath = 0.5f;
		ia.cooldownStuned = 2;
		Transform bar = Make("StatBar", null, 0, 7).AddComponent<Chgescale>().transform;
		foreach(string part in new[] { "Back", "SunFeu", "Feu" }) Make(part, bar);
		// Walls as big circles whose edges close the field at x = ±10 and y = ±6.
		foreach(Vector2 at in new[] { new Vector2(-60, 0), new Vector2(60, 0), new Vector2(0, -56), new Vector2(0, 56) }){
			GameObject w = Make("Wall", null, at.x, at.y);
			w.tag = "decors";
			w.AddComponent<CapsuleCollider2D>().radius = 50;
		}
		Make("PlayerBanner", null, 0, 4).AddComponent<displayPlayer>().delay = 2;
		Make("Countdown", null, 0, 5).AddComponent<autodestruction>().delay = 3;
		GameObject confetti = Make("Confetti");
		confetti.AddComponent<ParticleSystem>().lifetime = 1;
		confetti.AddComponent<autodestroy>();
	}

	// A player or an NPC: child 0 holds the powers, 1 to 3 the head, body and legs, 4 to 6 plain parts.
	static GameObject Character(GameObject g, string tag){
		g.tag = tag;
		PlayerPowerManager ppm = g.AddComponent<PlayerPowerManager>();
		ppm.listPowerCorps = new List<PowerLauncher.Pouvoir> { PowerLauncher.Pouvoir.Feu, PowerLauncher.Pouvoir.Plume, PowerLauncher.Pouvoir.Sun };
		ppm.listPowerJambes = new List<PowerLauncher.Pouvoir> { PowerLauncher.Pouvoir.Plume, PowerLauncher.Pouvoir.Sun, PowerLauncher.Pouvoir.Feu };
		ppm.probaCorps = 0.3f;
		ppm.probaJambe = 0.3f;
		ppm.swapSound = swap;
		ppm.wallSound = wall;
		ppm.volume = 1;
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<CapsuleCollider2D>();
		g.AddComponent<AudioSource>();
		powerActor actor = Make("Powers", g.transform).AddComponent<powerActor>();
		actor.range = 2;
		actor.cooldownPower = 1;
		actor.cooldownTrade = 1;
		foreach(string part in new[] { "Tete", "Corps", "Jambes" }) Make(part, g.transform).AddComponent<Animator>();
		foreach(string part in new[] { "Shadow", "Arms", "Hat" }) Make(part, g.transform);
		return g;
	}
}

// The credits' animation clip: its run ends in the state END after length seconds.
public class creditsRoll : MonoBehaviour {

	public float length;
	private float start;

	void Start(){
		start = Time.time;
	}

	void Update(){
		if(Time.time - start >= length)
			GetComponent<Animator>().state = "END";
	}
}
