// Stand-in for the Unity engine (host program): Time, Input (tilt, the key pressed, the pointer), KeyCode,
// Random, Application.isEditor and the inspector attributes.
using System;

namespace UnityEngine
{
	public class Time
	{
		internal static double now;

		public static float time
		{
			get { return (float)now; }
		}

		public static float deltaTime { get; internal set; }

		// The host runs one physics step per frame, so this is the frame's deltaTime.
		public static float fixedDeltaTime { get; internal set; } = 1f / 60f;
	}

	public class Input
	{
		// Device tilt; the host (a test or the example) sets it.
		public static Vector3 acceleration { get; set; }

		// The key the host (a test or the example) presses; Host.RunFrame releases it after the frame.
		public static KeyCode? pressedKey { get; set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return pressedKey == key;
		}

		// The pointer (mouse or first touch) the host moves and holds down; Host.RunFrame keeps
		// whether it was held in the frame before, for the pressed and released frames.
		public static Vector3 mousePosition { get; set; }

		public static bool mouseHeld { get; set; }

		internal static bool mouseHeldBefore;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseHeld && !mouseHeldBefore;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !mouseHeld && mouseHeldBefore;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public sealed class Random
	{
		static readonly System.Random random = new System.Random();

		// max is exclusive.
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)random.NextDouble();
		}
	}

	public partial class Application
	{
		// The stand-in runs as a device build.
		public static bool isEditor
		{
			get { return false; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
