/*
 * Drives whole-game scenarios through Play's helpers. Each test boots a fresh game or starts a
 * match, feeds pad taps and stick positions, and advances Engine by single frames or by seconds.
 * It then asserts on scene names, component states, positions and the shared counters in
 * CurrentStat and gameMaster. A tap or stick value is only seen after the next Engine.Step or Run,
 * so every assertion follows an advance of time. Play.Place is called wherever NPC wandering or
 * NPC powers would disturb the positions a test sets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Acc = PowerLauncher.Accessoire;

// One test for each job in shared/JOBS.md, in its order.
public class JobTests {

	[Fact]
	public void TitleBlinksAndButton1LoadsMenu(){
		Play.Boot();
		// The first two Text objects found are taken as the title and the blinking prompt, so the
		// test relies on that lookup order.
		Text title = Play.All<Text>()[0], prompt = Play.All<Text>()[1];
		// The checks bracket the blink: hidden at 0.4 s, shown at 0.6 s, hidden again at 1.1 s.
		Engine.Run(0.4f);
		Assert.False(prompt.enabled);
		Engine.Run(0.2f);
		Assert.True(prompt.enabled);
		Engine.Run(0.5f);
		Assert.False(prompt.enabled);
		// Pad 3's button 1 rewrites both texts in the same frame, while the scene change only
		// shows after one more step.
		Play.Tap(3, 1);
		Assert.Equal(("Loading ...", "Please Wait"), (title.text, prompt.text));
		Engine.Step();
		Assert.Equal("Menu2", Play.Scene);
	}

	[Fact]
	public void PadsJoinOnceInPressOrder(){
		Play.Boot();
		Play.Tap(3, 0);
		Play.Tap(1, 0);
		// Pad 3 tapping again after pad 1 must not add a second entry, so the list stays 3 then 1.
		Play.Tap(3, 0);
		Assert.Equal(new[] { 3, 1 }, gameMaster.instance.playercontrollers);
	}

	[Fact]
	public void CharacterSelect(){
		Play.Boot();
		Play.Tap(1, 1);
		// The second of run after Menu2 loads lets the slots appear before pad 2 claims the first
		// one.
		Engine.Run(1);
		choicePerso slot = Play.All<choicePerso>()[0];
		Play.Tap(2, 0);
		Assert.Equal(2, slot.myController);
		Assert.True(gameMaster.instance.playersIn[0]);
		// Held past the cooldown's length, the stick moves the portrait once a cooldown.
		Input.SetStick(2, 1, 0);
		Engine.Run(0.3f);
		Assert.Equal(1, slot.eth);
		Input.SetStick(2, -1, 0);
		Engine.Run(0.6f);
		Input.SetStick(2, 0, 0);
		Assert.Equal(0, slot.eth);
		Input.SetStick(2, 1, 0);
		Engine.Run(0.6f);
		// The stick's choice must reach gameMaster.playerEth, not only the slot's eth.
		Assert.Equal(1, gameMaster.instance.playerEth[0]);
		// Button 1 un-readies the slot, and button 3 then leaves the scene at Menu2. Once button 0
		// readies the slot again, the same button loads main.
		Play.Tap(2, 1);
		Assert.False(gameMaster.instance.playersIn[0]);
		Play.Tap(2, 3);
		Engine.Step();
		Assert.Equal("Menu2", Play.Scene);
		Play.Tap(2, 0);
		Play.Tap(2, 3);
		Engine.Step();
		Assert.Equal("main", Play.Scene);
	}

	[Fact]
	public void CreditsGoBackToMenuAtTheirEnd(){
		Play.Boot();
		Play.Tap(1, 1);
		Engine.Step();
		// Pad 4's button 2 opens the credits, which must still be showing at 2.9 s and be gone by
		// 3.1 s.
		Play.Tap(4, 2);
		Engine.Run(2.9f);
		Assert.Equal("credits", Play.Scene);
		Engine.Run(0.2f);
		Assert.Equal("Menu2", Play.Scene);
	}

	[Fact]
	public void MatchStartShowsTheChosenPlayers(){
		// Pads 2 and then 1 join, and the MovePlayers come back with controllers in that join
		// order.
		MovePlayer[] shown = Play.Match(2, 1);
		Assert.Equal(new[] { 2, 1 }, shown.Select(p => p.controllernb));
		Assert.Empty(Play.All<Image>());
		// No Image exists at match start, and the effects volume in the mixer reads 0.
		gameMaster.instance.mix.GetFloat("VolumeOfEffects", out float volume);
		Assert.Equal(0, volume);
		MovePlayer second = shown[1];
		PlayerPowerManager ppm = second.GetComponent<PlayerPowerManager>();
		Animator[] look = second.GetComponentsInChildren<Animator>();
		// Index 1 is the look that Play.Match chose with one stick step of the last pad, pad 1,
		// which is the second player here. The asserted Total is 2 × 18 + 4 = 40 for 16 NPCs and 2
		// players.
		Assert.Equal((1, (int)ppm.listPowerCorps[1], (int)ppm.listPowerJambes[1]),
			(look[0].GetInteger("tete"), look[1].GetInteger("corps"), look[2].GetInteger("jambes")));
		Assert.Equal((ppm.listPowerCorps[1], ppm.listPowerJambes[1]), (Play.Power(second, Acc.Corps), Play.Power(second, Acc.Jambe)));
		// Every character's two powers are counted, and each player's twice: Init_eth counts a
		// random look when the slot is shown, before Init_eth_spec counts the chosen one.
		Assert.Equal(2 * (16 + 2) + 2 * 2, Play.Total);
	}

	[Fact]
	public void StickMovesAndButtonsFirePowers(){
		MovePlayer p = Play.Match(1)[0];
		Vector3 at = p.transform.position;
		// The first NPC stands 1.5 units right of the player and the second is parked far off.
		IAPerso[] npcs = Play.Place(at + new Vector3(1.5f, 0, 0));
		// The body power, button 1, disables the IAPerso of the NPC in reach.
		Play.Tap(1, 1);
		Assert.False(npcs[0].enabled);
		// With the second NPC moved 1.5 units below, the leg power, button 0, knocks it down but
		// leaves its IAPerso enabled, unlike the body power.
		npcs[1].transform.position = at + new Vector3(0, -1.5f, 0);
		Engine.Run(1);
		Play.Tap(1, 0);
		Assert.False(Play.Standing(npcs[1]));
		Assert.True(npcs[1].enabled);
		// Holding the stick left for 0.3 s must carry the player more than 0.5 units and turn its
		// x scale negative.
		Input.SetStick(1, -1, 0);
		Engine.Run(0.3f);
		Assert.True(p.transform.position.x < at.x - 0.5f);
		Assert.True(p.transform.localScale.x < 0);
	}

	[Fact]
	public void NpcCrowdSpawnsAndWanders(){
		Play.Match(1);
		IAPerso[] npcs = Play.All<IAPerso>();
		// All 16 NPCs must spawn inside |x| < 8.5 and |y| < 5.5, and after 1 s more than 8 of them
		// must have moved over 0.1.
		Assert.Equal(16, npcs.Length);
		Assert.All(npcs, n => Assert.True(System.Math.Abs(n.transform.position.x) < 8.5f && System.Math.Abs(n.transform.position.y) < 5.5f));
		Vector3[] before = npcs.Select(n => n.transform.position).ToArray();
		Engine.Run(1);
		Assert.True(npcs.Where((n, i) => Vector2.Distance(n.transform.position, before[i]) > 0.1f).Count() > 8);
		// Each standing NPC faces the way its x velocity points, judged by the sign of its x
		// scale.
		foreach(IAPerso n in npcs.Where(n => Play.Standing(n)))
			Assert.Equal(n.GetComponent<Rigidbody2D>().velocity.x < 0, n.transform.localScale.x < 0);
	}

	[Fact]
	public void BodyPowerKillsAndUncountsOnlyStandingCharactersInRangeOncePerCooldown(){
		MovePlayer p = Play.Match(1)[0];
		Vector3 at = p.transform.position;
		// The NPC at 1.8 falls and the one at 2.2 stays standing, so the reach ends between them.
		// Total drops by 2, once for each of the fallen character's two powers.
		IAPerso[] npcs = Play.Place(at + new Vector3(1.8f, 0, 0), at + new Vector3(2.2f, 0, 0));
		int total = Play.Total;
		Play.Tap(1, 1);
		Assert.Equal((false, true), (Play.Standing(npcs[0]), Play.Standing(npcs[1])));
		Assert.Equal(total - 2, Play.Total);
		// Within the cooldown, no second power; after it, the one already down is not hit again.
		npcs[1].transform.position = at + new Vector3(-1, -1, 0);
		// At 0.5 s the cooldown still blocks the second power, even though npcs[1] at (-1, -1) is
		// about 1.41 away and within reach. At 1 s it fires, but only at the NPC already down.
		Engine.Run(0.5f);
		Play.Tap(1, 1);
		Assert.True(Play.Standing(npcs[1]));
		npcs[1].transform.position = at + new Vector3(5, 0, 0);
		Engine.Run(0.5f);
		Play.Tap(1, 1);
		Assert.Equal(total - 2, Play.Total);
	}

	[Fact]
	public void KillLaysDownForGoodAndStunForCooldownStuned(){
		// Pad 2, placed 1.5 right of pad 1, uses its body power to kill pad 1.
		MovePlayer[] shown = Play.Match(1, 2, 3);
		MovePlayer victim = shown[0], stunned = shown[1];
		Play.Place();
		stunned.transform.position = victim.transform.position + new Vector3(1.5f, 0, 0);
		Play.Tap(2, 1);
		// A kill turns the player to 90°, disables movement, powers and collider, makes its body
		// static, switches off every animator, hides children 4 to 6 and plays "death".
		Assert.Equal(90, victim.transform.eulerAngles.z);
		Assert.False(victim.enabled || victim.GetComponent<PlayerPowerManager>().enabled || victim.GetComponent<CapsuleCollider2D>().enabled);
		Assert.Equal(RigidbodyType2D.Static, victim.GetComponent<Rigidbody2D>().bodyType);
		Assert.All(victim.GetComponentsInChildren<Animator>(true), a => Assert.False(a.enabled));
		Assert.All(new[] { 4, 5, 6 }, i => Assert.False(victim.transform.GetChild(i).gameObject.activeSelf));
		Assert.Contains("death", Program.Sounds());
		// Player 3's leg power stuns player 2 for its cooldownStuned of 2 s.
		shown[2].transform.position = stunned.transform.position + new Vector3(0, -1.5f, 0);
		Play.Tap(3, 0);
		// Down at 1.9 s and up at 2.1 s brackets the 2 s stun. The victim is still down 3 s later,
		// so a kill does not wear off.
		Engine.Run(1.9f);
		Assert.False(Play.Standing(stunned));
		Engine.Run(0.2f);
		Assert.True(Play.Standing(stunned) && stunned.GetComponent<CapsuleCollider2D>().enabled && stunned.transform.GetChild(5).gameObject.activeSelf);
		Assert.Equal(0, stunned.transform.eulerAngles.z);
		Engine.Run(3);
		Assert.False(Play.Standing(victim));
	}

	[Fact]
	public void BumpSwapsOnePartOnceAndWallsSound(){
		MovePlayer p = Play.Match(1)[0];
		Vector3 at = p.transform.position;
		// An NPC with a body power unlike the player's is chosen so that a swap can be seen.
		IAPerso npc = Play.Place().First(n => Play.Power(n, Acc.Corps) != Play.Power(p, Acc.Corps));
		Engine.Run(1);
		// With probaCorps at 1 on both, bumping must exchange body power and body look between
		// them.
		p.GetComponent<PlayerPowerManager>().probaCorps = 1;
		npc.GetComponent<PlayerPowerManager>().probaCorps = 1;
		var mine = (Play.Power(p, Acc.Corps), p.transform.GetChild(2).GetComponent<Animator>().GetInteger("corps"));
		var theirs = (Play.Power(npc, Acc.Corps), npc.transform.GetChild(2).GetComponent<Animator>().GetInteger("corps"));
		// This call empties the queued sounds, so the exact lists compared below hold only the
		// bump's and the wall's sounds.
		Program.Sounds();
		npc.transform.position = at + new Vector3(0.8f, 0, 0);
		// At 0.8 units apart the two touch within 0.1 s. A single "swap" sound shows that the
		// exchange happens once.
		Engine.Run(0.1f);
		Assert.Equal(theirs, (Play.Power(p, Acc.Corps), p.transform.GetChild(2).GetComponent<Animator>().GetInteger("corps")));
		Assert.Equal(mine, (Play.Power(npc, Acc.Corps), npc.transform.GetChild(2).GetComponent<Animator>().GetInteger("corps")));
		Assert.Equal(new[] { "swap" }, Program.Sounds());
		// Placing the player at x 9.6 must give one "wall" sound on the next frame.
		p.transform.position = new Vector3(9.6f, 0, 0);
		Engine.Step();
		Assert.Equal(new[] { "wall" }, Program.Sounds());
	}

	[Fact]
	public void StatBarFollowsTheShares(){
		Play.Match(1);
		Play.Place();
		// Counts of 2, 1 and 1 must scale bar children 1 and 2 to widths of 150 and 50 after one
		// frame.
		CurrentStat.instance.nbrSun = 2;
		CurrentStat.instance.nbrFeu = 1;
		CurrentStat.instance.nbrPlume = 1;
		Engine.Step();
		Transform bar = Play.All<Chgescale>()[0].transform;
		Assert.Equal((150f, 50f), (bar.GetChild(1).localScale.x, bar.GetChild(2).localScale.x));
	}

	[Fact]
	public void DepthFollowsHeight(){
		MovePlayer p = Play.Match(1)[0];
		// Moving down must bring y below 1.9, with z equal to y to three decimals.
		Input.SetStick(1, 0, -1);
		Engine.Run(0.2f);
		Assert.True(p.transform.position.y < 1.9f);
		Assert.Equal(p.transform.position.y, p.transform.position.z, 3);
	}

	[Fact]
	public void Button7LeavesTheMatch(){
		Play.Match(1);
		// Pad 4 never joined this match, yet its button 7 still leaves it.
		Play.Tap(4, 7);
		Engine.Step();
		Assert.Equal("Menu2", Play.Scene);
	}

	[Fact]
	public void TimedObjectsGoAfterTheirDelay(){
		Play.Match(1);
		// The confetti is gone by 1.2 s, the banner by 2.2 s and the countdown by 3.2 s.
		Assert.Equal(new[] { "PlayerBanner", "Countdown", "Confetti" }, Program.Effects());
		Engine.Run(1.2f);
		Assert.Equal(new[] { "PlayerBanner", "Countdown" }, Program.Effects());
		Engine.Run(1);
		Assert.Equal(new[] { "Countdown" }, Program.Effects());
		Engine.Run(1);
		Assert.Empty(Program.Effects());
	}

	[Fact]
	public void DeadFlagLaysDownAndStops(){
		MovePlayer[] shown = Play.Match(1, 2);
		Play.Place();
		// One player is flagged through checkdead and the other through MovePlayer.dead. Both must
		// lie at 90°, disabled and static, and stay within |x| < 3.1 despite the stick.
		shown[0].GetComponent<checkdead>().dead = true;
		shown[1].dead = true;
		Engine.Step();
		Input.SetStick(1, 1, 0);
		Input.SetStick(2, 1, 0);
		Engine.Run(0.3f);
		Assert.All(shown, p => {
			Assert.Equal((90f, false, RigidbodyType2D.Static), (p.transform.eulerAngles.z, p.enabled, p.GetComponent<Rigidbody2D>().bodyType));
			Assert.True(p.transform.position.x < 3.1f && p.transform.position.x > -3.1f);
		});
	}

	[Fact]
	public void OneGameMasterAndOneCurrentStatPerScene(){
		Play.Match(1);
		gameMaster first = gameMaster.instance;
		CurrentStat stat = CurrentStat.instance;
		// Button 7 returns to Menu2, button 0 readies the slot and button 3 starts main again. The
		// old CurrentStat must then compare equal to null while a new one holds counts.
		Play.Tap(1, 7);
		Play.Tap(1, 0);
		Play.Tap(1, 3);
		Engine.Run(0.1f);
		Assert.Equal("main", Play.Scene);
		Assert.True(stat == null);
		Assert.True(CurrentStat.instance != null && Play.Total > 0);
		Assert.Single(Play.All<MovePlayer>());
		// Going back to the title must keep the first gameMaster as the single instance.
		UnityEngine.SceneManagement.SceneManager.LoadScene("title");
		Engine.Run(0.1f);
		Assert.Same(first, gameMaster.instance);
		Assert.Single(Play.All<gameMaster>());
	}
}
