// A plain stand-in for the Unity engine, not Unity itself: nothing is drawn or heard; animators
// keep their parameters and a state, audio sources what they played, for the host to show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();
		// The state the animation is in, which the host sets, and what a trigger does: the clips' part.
		public string state = "";
		public Action<string> onTrigger;

		public void SetInteger(string name, int value) => ints[name] = value;
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public void SetTrigger(string name) => onTrigger?.Invoke(name);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played.Add(clip);
	}

	public class ParticleSystem : Component
	{
		// How long its particles live, from the system's making.
		public float lifetime;
		float born = Time.time;

		public bool IsAlive() => GetComponentsInChildren<ParticleSystem>().Any(p => Time.time - p.born < p.lifetime);
	}

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour { }
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		// The exposed parameters, in dB.
		public Dictionary<string, float> exposed = new Dictionary<string, float>();

		public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
		public bool SetFloat(string name, float value)
		{
			if (!exposed.ContainsKey(name)) return false;
			exposed[name] = value;
			return true;
		}
	}
}
