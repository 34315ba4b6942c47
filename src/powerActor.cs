using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on child 0 of every character and holds the powers of its body and legs. It is enabled
/// while the character stands.
/// </summary>
public class powerActor : MonoBehaviour {

	public Dictionary<PowerLauncher.Accessoire, PowerLauncher.Pouvoir> currPowers;
	public float range;
	public float cooldownPower;
	public float cooldownTrade;
	private float nextPower;
	private float nextTrade;

	public PowerLauncher.Pouvoir getPouvoirFromAccessoire(PowerLauncher.Accessoire acc){
		return currPowers[acc];
	}

	public bool canTrade(){
		return Time.time >= nextTrade;
	}

	/// <summary>
	/// The cooldown keeps the other side of the same collision from swapping the part back.
	/// </summary>
	public void triggerTrade(PowerLauncher.Accessoire acc, PowerLauncher.Pouvoir pouvoir){
		currPowers[acc] = pouvoir;
		nextTrade = Time.time + cooldownTrade;
	}

	/// <summary>
	/// One power per cooldown. It hits every other standing character within range: the body
	/// power kills it, and its two powers leave the count; the leg power stuns it.
	/// </summary>
	public void triggerPower(PowerLauncher.Accessoire acc){
		if(Time.time < nextPower)
			return;
		nextPower = Time.time + cooldownPower;
		foreach(powerActor other in FindObjectsOfType<powerActor>()){
			if(other == this || !other.enabled || Vector2.Distance(transform.position, other.transform.position) > range)
				continue;
			if(acc == PowerLauncher.Accessoire.Corps){
				CurrentStat.instance.lessPower(other.getPouvoirFromAccessoire(PowerLauncher.Accessoire.Corps));
				CurrentStat.instance.lessPower(other.getPouvoirFromAccessoire(PowerLauncher.Accessoire.Jambe));
				other.transform.parent.SendMessage("kill");
			}else if(acc == PowerLauncher.Accessoire.Jambe){
				other.transform.parent.SendMessage("stun");
			}
		}
	}
}
