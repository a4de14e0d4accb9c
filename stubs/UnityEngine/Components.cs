// Plain stand-in of the Unity engine's components and math types: only the members that the
// scripts, the example and the tests call. Left out: drawing, sound, animation playback, gravity,
// collisions and joint solving; the host sends trigger, collision and click messages itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	// Each frame a body that is not kinematic moves by its velocity (Engine.Frames).
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1, mass = 1, drag, angularDrag = 0.05f, angularVelocity;

		// An impulse changes velocity by force / mass, a force by that times the step.
		public void AddForce (Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic)
				velocity += force * (Step (mode) / mass);
		}

		public void AddTorque (float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic)
				angularVelocity += torque * Step (mode) / mass;
		}

		static float Step (ForceMode2D mode)
		{
			return mode == ForceMode2D.Impulse ? 1 : Time.deltaTime;
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public class CapsuleCollider2D : Collider2D { }

	public class Collision2D { }

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 anchor, connectedAnchor;
	}

	public struct Ray2D
	{
		public Vector2 origin, direction;

		public Ray2D (Vector2 origin, Vector2 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// Hits the nearest enabled BoxCollider2D of an active object that the segment crosses: an
		// axis-aligned box at the object's position, its size times localScale.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance)
		{
			direction = direction.normalized;
			RaycastHit2D hit = new RaycastHit2D ();
			float nearest = float.MaxValue;
			foreach (GameObject obj in Engine.objects.Where (o => o.activeSelf))
				foreach (BoxCollider2D box in obj.components.OfType<BoxCollider2D> ().Where (b => b.enabled)) {
					Vector3 at = obj.transform.position, scale = obj.transform.localScale;
					float near = 0, far = distance;
					if (Slab (origin.x, direction.x, at.x, box.size.x * Math.Abs (scale.x) / 2, ref near, ref far)
					    && Slab (origin.y, direction.y, at.y, box.size.y * Math.Abs (scale.y) / 2, ref near, ref far)
					    && near < nearest) {
						nearest = near;
						hit.collider = box;
					}
				}
			return hit;
		}

		static bool Slab (float origin, float direction, float center, float half, ref float near, ref float far)
		{
			if (Math.Abs (direction) < 1e-6f)
				return Math.Abs (origin - center) <= half;
			float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
			near = Math.Max (near, Math.Min (t1, t2));
			far = Math.Min (far, Math.Max (t1, t2));
			return near <= far;
		}
	}

	// Keeps parameters only; nothing plays them, so a trigger stays set until it is reset.
	public class Animator : Behaviour
	{
		Dictionary<string, bool> values = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { values [name] = value; }
		public void SetTrigger (string name) { values [name] = true; }
		public void ResetTrigger (string name) { values [name] = false; }
		public bool GetBool (string name) { return values.GetValueOrDefault (name); }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) { positions [index] = position; }
		public Vector3 GetPosition (int index) { return positions [index]; }
	}

	public class Camera : Behaviour
	{
		// The camera on the object tagged "MainCamera".
		public static Camera main { get { return Engine.objects.Find (o => o.tag == "MainCamera")?.GetComponent<Camera> (); } }

		// Screen and world are one to one here.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public Vector2 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector2 (); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// Degrees, turned about Z, then X, then Y.
		public static Quaternion Euler (float x, float y, float z)
		{
			double h = Math.PI / 360;
			float cx = (float)Math.Cos (x * h), sx = (float)Math.Sin (x * h);
			float cy = (float)Math.Cos (y * h), sy = (float)Math.Sin (y * h);
			float cz = (float)Math.Cos (z * h), sz = (float)Math.Sin (z * h);
			return new Quaternion (sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2 (float y, float x)
		{
			return (float)Math.Atan2 (y, x);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}

namespace UnityEngine.Advertisements
{
	// The ad service is not rebuilt: Monetize calls nothing in it, so this only lets its using compile.
	public static class Advertisement { }
}
