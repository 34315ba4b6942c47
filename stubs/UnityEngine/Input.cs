// A plain stand-in for the Unity engine, not Unity itself: pads whose state the host sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Button k of any pad, or button 0 of pad p (p x 100).
	public enum KeyCode
	{
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3,
		JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7,
		Joystick1Button0 = 100, Joystick2Button0 = 200, Joystick3Button0 = 300, Joystick4Button0 = 400,
		Joystick5Button0 = 500, Joystick6Button0 = 600, Joystick7Button0 = 700, Joystick8Button0 = 800,
	}

	public static class Input
	{
		static HashSet<(int pad, int button)> held = new HashSet<(int, int)>(), down = new HashSet<(int, int)>();
		static Vector2[] sticks = new Vector2[9];

		// The host's side: pads 1 to 8, buttons from 0; a button is down on the frame after its press.
		public static void Press(int pad, int button)
		{
			if (held.Add((pad, button))) down.Add((pad, button));
		}
		public static void Release(int pad, int button) => held.Remove((pad, button));
		public static void SetStick(int pad, float x, float y) => sticks[pad] = new Vector2(x, y);

		internal static void EndFrame() => down.Clear();
		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			sticks = new Vector2[9];
		}

		// Named as the game's input settings: "Horizontal1" and "Vertical1" are pad 1's stick,
		// "A1", "B1", "X1", "Y1" its buttons 0 to 3.
		public static float GetAxis(string name) => name.StartsWith("Horizontal") ? sticks[Pad(name)].x : sticks[Pad(name)].y;
		public static bool GetButton(string name) => held.Contains((Pad(name), "ABXY".IndexOf(name[0])));
		public static bool GetButtonDown(string name) => down.Contains((Pad(name), "ABXY".IndexOf(name[0])));
		public static bool GetKey(KeyCode key) => Has(held, (int)key);
		public static bool GetKeyDown(KeyCode key) => Has(down, (int)key);

		static int Pad(string name) => int.Parse(name.Substring(name.TrimEnd("0123456789".ToCharArray()).Length));
		static bool Has(HashSet<(int pad, int button)> set, int key) => key < 100 ? set.Any(p => p.button == key) : set.Contains((key / 100, 0));
	}
}
