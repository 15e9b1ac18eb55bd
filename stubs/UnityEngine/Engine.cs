// Stand-in for Unity's engine services the scripts call: Time, Input and KeyCode, Cursor,
// Application, Debug, Screen and Resolution, QualitySettings and its enums, Resources, the
// script attributes and UnityException. Host sets what Unity's player would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Scaled game time since the start.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		/// <summary>
		/// Only "Cancel" is set up, on Escape, as in Unity's default input settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName)
		{
			if (buttonName != "Cancel") throw new ArgumentException("Input Button " + buttonName + " is not setup.");
			return down.Contains(KeyCode.Escape);
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}

	public static class Application
	{
		public static string dataPath { get { return Host.DataPath; } }

		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine(message); }

		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		internal static Resolution current;
		internal static Resolution[] modes;

		public static Resolution currentResolution { get { return current; } }

		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			current = new Resolution { width = width, height = height, refreshRate = current.refreshRate };
		}
	}

	public enum ShadowQuality { Disable, HardOnly, All }
	public enum ShadowResolution { Low, Medium, High, VeryHigh }
	public enum ShadowProjection { CloseFit, StableFit }
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

	public static class QualitySettings
	{
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
		public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
		public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
		public static float shadowDistance { get; set; } = 40f;
		public static int shadowCascades { get; set; } = 2;
		public static bool realtimeReflectionProbes { get; set; } = true;
		public static bool softVegetation { get; set; } = true;
		public static bool softParticles { get; set; }
		public static bool billboardsFaceCameraPosition { get; set; }
		public static int pixelLightCount { get; set; } = 2;
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
		public static int antiAliasing { get; set; }
		public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
		public static int vSyncCount { get; set; } = 1;
		public static float lodBias { get; set; } = 1f;
		public static int particleRaycastBudget { get; set; } = 256;
	}

	public static class Resources
	{
		/// <summary>
		/// Every object of the type among those Host.Resources holds.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { return Host.Resources.OfType<T>().ToArray(); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public sealed class SpaceAttribute : Attribute { }

	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// Adding the component adds the required one first when the object lacks it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
