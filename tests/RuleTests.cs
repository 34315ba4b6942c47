/*
 * Checks the rules the jobs depend on. These are when the stat panel Image appears, how Menu2
 * slots take pads joined on the title, how an NPC chooses between power, waiting and moving, and
 * where the stick's dead zone ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on, where a fault would hide.
public class RuleTests {

	[Fact]
	public void ShareBelowProbaGOShowsOnePanelButEqualOrEmptyCountsDoNot(){
		Play.Match(1);
		Play.Place();
		// All counts at zero or all equal show no panel, while counts of 1, 1 and 0 must show
		// exactly one Image.
		CurrentStat.instance.nbrSun = CurrentStat.instance.nbrFeu = CurrentStat.instance.nbrPlume = 0;
		Engine.Run(0.1f);
		Assert.Empty(Play.All<Image>());
		CurrentStat.instance.nbrSun = CurrentStat.instance.nbrFeu = CurrentStat.instance.nbrPlume = 1;
		Engine.Run(0.1f);
		Assert.Empty(Play.All<Image>());
		CurrentStat.instance.nbrPlume = 0;
		Engine.Run(0.1f);
		Assert.Single(Play.All<Image>());
	}

	[Fact]
	public void SlotsTakePadsJoinedInAnEarlierScene(){
		Play.Boot();
		Play.Tap(2, 0);
		Play.Tap(1, 0);
		Play.Tap(1, 1);
		Engine.Run(0.1f);
		// Pads 2 and 1, joined on the title in that order, fill the first two slots, and the other
		// slots keep 0.
		Assert.Equal(new[] { 2, 1, 0, 0 }, Play.All<choicePerso>().Select(c => c.myController));
	}

	[Fact]
	public void NpcDrawsBetweenPowerWaitAndMove(){
		Play.Match(1);
		// n[0], with probaPouvoir 1, knocks down n[1] one unit away. n[2], with probaWait 1, stays
		// within 0.02 of its spot despite force 3, while n[3], with probaWait 0, moves more than
		// 0.1.
		IAPerso[] n = Play.Place(new Vector3(0, -3, 0), new Vector3(1, -3, 0), new Vector3(5, -3, 0), new Vector3(-5, -3, 0));
		n[0].probaPouvoir = 1;
		n[2].probaWait = 1;
		n[2].force = 3;
		n[3].probaWait = 0;
		n[3].force = 3;
		Engine.Run(0.5f);
		Assert.False(Play.Standing(n[1]));
		Assert.True(Vector2.Distance(n[2].transform.position, new Vector2(5, -3)) < 0.02f);
		Assert.True(Vector2.Distance(n[3].transform.position, new Vector2(-5, -3)) > 0.1f);
	}

	[Fact]
	public void StickInsideTheDeadZoneDoesNotMove(){
		MovePlayer p = Play.Match(1)[0];
		Play.Place();
		Vector3 at = p.transform.position;
		// A stick of 0.3 on both axes must leave x unchanged to three decimals, while 0.4 on both
		// must move it more than 0.1.
		Input.SetStick(1, 0.3f, 0.3f);
		Engine.Run(0.3f);
		Assert.Equal(at.x, p.transform.position.x, 3);
		Input.SetStick(1, 0.4f, 0.4f);
		Engine.Run(0.3f);
		Assert.True(p.transform.position.x > at.x + 0.1f);
	}
}
