/*
 * Gives a character a head look plus a body power and a legs power taken from two lists, and swaps
 * one of those powers with another character on contact. Init_eth (random index, run once from
 * whichever of OnEnable or Start comes first) or Init_eth_spec (the eth field) sets the animator
 * integers, fills the first child's powerActor table and reports each power to CurrentStat. On a
 * collision with a PNJ- or Player-tagged object where both sides can trade, a random roll picks a
 * body trade, a legs trade or none. Hitting decors only plays a sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour
{
	public List<PowerLauncher.Pouvoir> listPowerCorps;

	public List<PowerLauncher.Pouvoir> listPowerJambes;

	public float probaJambe;

	public float probaCorps;

	public AudioClip wallSound, swapSound;

	public float volume;

	/// <summary>
	/// Filled by GetComponentsInChildren; entries 0, 1 and 2 are driven as head, body and legs, so
	/// at least three Animators must be found in that order.
	/// </summary>
	private Animator[] anims;

	private float rand;

	private bool onEnableDone = false;

    /// <summary>
    /// Lets Init_eth run only once even though both OnEnable and Start call it.
    /// </summary>
    private bool rawInit;

    private bool pInit;

    /// <summary>
    /// Read only by Init_eth_spec; Init_eth draws its own index.
    /// </summary>
    public int eth;

	void OnEnable()
	{
		Init_eth();
    }

	void Start()
	{
		Init_eth();
    }

	public void Init_eth()
	{
		if(false == rawInit)
		{
			rawInit = true;
			// With int arguments the upper bound is excluded, giving 0, 1 or 2, so both power
			// lists need at least three entries; this local shadows the public eth field, which
			// keeps its value.
			int eth = UnityEngine.Random.Range(0, 3);

            anims = GetComponentsInChildren<Animator>();
            // A fresh dictionary goes in before the two Add calls, so they never meet keys left
            // from earlier.
            transform.GetChild(0).GetComponent<powerActor>().currPowers = new Dictionary<PowerLauncher.Accessoire, PowerLauncher.Pouvoir>();

           
            anims[0].SetInteger("tete", eth);

            anims[1].SetInteger("corps", (int)listPowerCorps[eth]);
            transform.GetChild(0).GetComponent<powerActor>().currPowers.Add(PowerLauncher.Accessoire.Corps, listPowerCorps[eth]);
            CurrentStat.instance.addPower(listPowerCorps[eth]);

            anims[2].SetInteger("jambes", (int)listPowerJambes[eth]);
            transform.GetChild(0).GetComponent<powerActor>().currPowers.Add(PowerLauncher.Accessoire.Jambe, listPowerJambes[eth]);
            CurrentStat.instance.addPower(listPowerJambes[eth]);
		}
    }

    /// <summary>
    /// Same setup as Init_eth but uses the eth field and its own pInit flag, so it still runs once
    /// after Init_eth has run.
    /// </summary>
    public void Init_eth_spec()
    {
        if (false == pInit)
        {
            pInit = true;

            anims = GetComponentsInChildren<Animator>();

            transform.GetChild(0).GetComponent<powerActor>().currPowers = new Dictionary<PowerLauncher.Accessoire, PowerLauncher.Pouvoir>();
            anims[0].SetInteger("tete", eth);

            anims[1].SetInteger("corps", (int)listPowerCorps[eth]);
            transform.GetChild(0).GetComponent<powerActor>().currPowers.Add(PowerLauncher.Accessoire.Corps, listPowerCorps[eth]);
            CurrentStat.instance.addPower(listPowerCorps[eth]);

            anims[2].SetInteger("jambes", (int)listPowerJambes[eth]);
            transform.GetChild(0).GetComponent<powerActor>().currPowers.Add(PowerLauncher.Accessoire.Jambe, listPowerJambes[eth]);
            CurrentStat.instance.addPower(listPowerJambes[eth]);
        }

    }


    // Update is called once per frame
    void Update()
	{
		// Copies y into z every frame, so depth follows vertical position.
		this.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
	}


	void trade(Collision2D coll, PowerLauncher.Accessoire accessoire, string nom_accessoire)
	{
		// Read before the first triggerTrade replaces it, so the other side can still receive this
		// side's old power.
		PowerLauncher.Pouvoir currentPower = transform.GetChild(0).GetComponent<powerActor>().getPouvoirFromAccessoire(accessoire);

		transform.GetChild(0).GetComponent<powerActor>().triggerTrade(accessoire, coll.transform.GetChild(0).GetComponent<powerActor>().getPouvoirFromAccessoire(accessoire));

		coll.transform.GetChild(0).GetComponent<powerActor>().triggerTrade(accessoire, currentPower);

		// (int)accessoire doubles as the child index, so the enum values must match the child
		// order; temp keeps this side's value for the swap.
		int temp = transform.GetChild((int)accessoire).GetComponent<Animator>().GetInteger(nom_accessoire);
		transform.GetChild((int)accessoire).GetComponent<Animator>().SetInteger(nom_accessoire, coll.transform.GetChild((int)accessoire).GetComponent<Animator>().GetInteger(nom_accessoire));
		coll.transform.GetChild((int)accessoire).GetComponent<Animator>().SetInteger(nom_accessoire, temp);
		this.GetComponent<AudioSource>().PlayOneShot(swapSound, volume);
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "PNJ" || coll.gameObject.tag == "Player")
		{
			if (transform.GetChild(0).GetComponent<powerActor>().canTrade() && coll.collider.transform.GetChild(0).GetComponent<powerActor>().canTrade())
			{
				// One roll picks at most one trade: with probaCorps 0.3 and probaJambe 0.4, a roll
				// of 0.2 swaps body, 0.5 swaps legs and 0.8 swaps nothing.
				rand = Random.value;
				if (rand < probaCorps)
				{
					trade(coll, PowerLauncher.Accessoire.Corps, "corps");
				}
				else if (rand < probaCorps + probaJambe)
				{
					trade(coll, PowerLauncher.Accessoire.Jambe, "jambes");
				}

			}
		}
		else if (coll.gameObject.tag == "decors")
		{
			this.GetComponent<AudioSource>().PlayOneShot(wallSound, volume);
		}
	}

}
