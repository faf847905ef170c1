// Stand-in for the Unity engine, not Unity itself: the math, components, assets and UI that the
// game's scripts use, with only the members that they call. Movement and turning are computed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		internal Vector3 normalized => magnitude > 1e-6f ? this * (1 / magnitude) : new Vector3();
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		/// <summary>The rotation whose forward (z) axis points along forward, keeping up as near the world's up as it can.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			Vector3 r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
			if (r.magnitude == 0)
				r = new Vector3(1, 0, 0);
			Vector3 u = Vector3.Cross(f, r);
			// The rotation matrix has the columns r, u, f.
			float trace = r.x + u.y + f.z;
			if (trace > 0)
			{
				float s = MathF.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}

		/// <summary>Spherical interpolation from a to b, with t clamped to [0, 1].</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
				wa = MathF.Sin((1 - t) * angle) / sin;
				wb = MathF.Sin(t * angle) / sin;
			}
			Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		/// <summary>Turns the vector by the rotation.</summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>A whole number from min up to max, max excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	/// <summary>A flat terrain: its height is its transform's.</summary>
	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get; private set; }
		public Terrain() { activeTerrain = this; }

		/// <summary>The height at that point, relative to the terrain.</summary>
		public float SampleHeight(Vector3 worldPosition) => 0;
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class AnimationClip : Object { }

	public class AnimationState
	{
		public AnimationClip clip;
	}

	public enum PlayMode { StopSameLayer, StopAll }

	/// <summary>Plays clips by name; it keeps the name of the one playing.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationClip clip;

		/// <summary>The state of that clip, or null when the animation has no such clip.</summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };

		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
				return false;
			playing = animation;
			return true;
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);

		public bool IsPlaying(string name) => playing == name;
	}

	/// <summary>There is no speaker: it keeps whether it plays, and the clip that PlayOneShot played last.</summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public class GUITexture : Behaviour { }

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		float current;
		public float maxValue = 1;

		/// <summary>Kept between 0 and maxValue.</summary>
		public float value
		{
			get => current;
			set => current = Math.Clamp(value, 0, maxValue);
		}
	}

	public class Toggle : Behaviour
	{
		public bool isOn;

		/// <summary>What the toggle's On Value Changed calls, as the inspector sets it.</summary>
		public Action onValueChanged;
	}
}
