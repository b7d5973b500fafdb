// A plain stand-in for the Unity engine, which does not run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null counts as false here, whereas Unity's operator also gives false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object obj) => obj is object;

		// Skip(1): all but the Transform.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach(Component c in source.components.Skip(1))
				copy.Attach((Component)c.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name) => scene.Find(g => g.name == name);
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A method name that no component defines is silently skipped, whereas Unity by default
		/// logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach(Component c in components)
				c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponents<T>().Concat(GameObject.scene.Where(g => g.transform.parent == transform).SelectMany(g => g.transform.GetComponentsInChildren<T>())).ToArray();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		public Transform root => parent ? parent.root : this;
		public Transform Find(string childName) => GameObject.scene.Find(g => g.transform.parent == this && g.name == childName)?.transform;
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material { public Color color = Color.white; }
	public class Collider2D : Component { public bool isTrigger; }
	/// <summary>
	/// Play does nothing in this stub, while Unity starts emitting particles.
	/// </summary>
	public class ParticleSystem : Component { public void Play() { } }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Animator : Component
	{
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => PlayClipAtPoint(clip, transform.position);
		/// <summary>
		/// Prints the clip name instead of playing the sound as Unity does.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip.name);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool fixedAngle;
		public float angularVelocity;
		public void AddTorque(float torque) { if(!fixedAngle) angularVelocity += torque; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// Walks the ray in 0.01 steps; each collider is a box of half-size 0.5.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			for(float d = 0; d <= distance; d += 0.01f) {
				Vector2 p = new Vector2(origin.x + direction.x * d, origin.y + direction.y * d);
				GameObject g = GameObject.scene.Find(o => o.GetComponent<Collider2D>() && Math.Abs(o.transform.position.x - p.x) <= 0.5f && Math.Abs(o.transform.position.y - p.y) <= 0.5f);
				if(g)
					return new RaycastHit2D { collider = g.GetComponent<Collider2D>() };
			}
			return new RaycastHit2D();
		}
	}

	public static class Debug { public static void DrawRay(Vector3 start, Vector3 dir, Color color) { } }

	public struct Vector2
	{
		public float x, y;
		public static Vector2 right = new Vector2(1, 0);
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Color
	{
		public float r, g, b;
		public static Color white = new Color { r = 1, g = 1, b = 1 }, green = new Color { g = 1 }, red = new Color { r = 1 };

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color { r = from.r + (to.r - from.r) * t, g = from.g + (to.g - from.g) * t, b = from.b + (to.b - from.b) * t };
		}
	}

	/// <summary>
	/// A writable field that Program.Run advances, while Unity's Time.time is read-only and
	/// advanced by the engine.
	/// </summary>
	public static class Time { public static float time; }

	public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
}
