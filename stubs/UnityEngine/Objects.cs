// Stand-in for the Unity engine (not Unity): objects, components and scripts, with the members
// that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj, float t = 0)
		{
			// The cast to GameObject means passing a component throws InvalidCastException here,
			// unlike Unity, which removes just that component.
			Engine.Destroys.Add((Time.time + t, (GameObject)obj));
		}

		public static Object Instantiate(Object original)
		{
			Transform source = ((GameObject)original).transform;
			return Instantiate(original, source.position, source.rotation);
		}

		// An active copy in the scene, its references to its own parts pointing at the copy's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			// The copy starts active even when the source is inactive, unlike Unity, where a clone
			// keeps the original's active state.
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component part in source.Components.Skip(1))
				copy.Components.Add((Component)part.MemberwiseClone());
			foreach (Component part in copy.Components)
			{
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object value = field.GetValue(part);
					int index = source.Components.IndexOf(value as Component);
					if (index >= 0)
						field.SetValue(part, copy.Components[index]);
					else if (value == source)
						field.SetValue(part, copy);
				}
			}
			foreach (MonoBehaviour script in copy.Components.OfType<MonoBehaviour>().ToArray())
				script.Wake();
			return copy;
		}

		// The active scripts or parts of type T in the scene.
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Scene.Where(go => go.Running).SelectMany(go => go.Components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		internal List<Component> Components = new List<Component>();
		internal bool InScene = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		internal bool Running => activeSelf && InScene;

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake and OnEnable wait for the next Engine.Step here, unlike Unity, which calls
			// them inside AddComponent on an active object.
			T part = new T();
			part.gameObject = this;
			Components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			return Components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			if (!value)
			{
				SendAll("OnDisable");
				Engine.Routines.RemoveAll(routine => routine.Owner.gameObject == this);
			}
			activeSelf = value;
			if (value)
				SendAll("OnEnable");
		}

		public static GameObject Find(string name)
		{
			return Engine.Scene.FirstOrDefault(go => go.Running && go.name == name);
		}

		internal void SendAll(string message, params object[] args)
		{
			foreach (MonoBehaviour script in Components.OfType<MonoBehaviour>().ToArray())
			{
				if (Running && script.Woken)
					script.Send(message, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	// Messages (Awake, Start, Update, ...) are the script's own methods, found by name.
	public class MonoBehaviour : Component
	{
		internal bool Woken, Started;

		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal void Send(string message, params object[] args)
		{
			GetType().GetMethod(message, Methods)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal void Wake()
		{
			if (Woken)
				return;
			Woken = true;
			Send("Awake");
			Send("OnEnable");
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invokes.Add((Time.time + time, this, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			StartCoroutine(null, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine(methodName, (IEnumerator)GetType().GetMethod(methodName, Methods).Invoke(this, null));
		}

		void StartCoroutine(string methodName, IEnumerator steps)
		{
			Routine routine = new Routine { Owner = this, Name = methodName, Steps = steps };
			Engine.Routines.Add(routine);
			routine.Next();
		}

		public void StopCoroutine(string methodName)
		{
			Engine.Routines.RemoveAll(routine => routine.Owner == this && routine.Name == methodName);
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public enum ForceMode
	{
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		// Pushes the body away from the explosion by the force, as a velocity change.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			// The radius, upwards modifier and mode are ignored, and the push does not weaken with
			// distance. In Unity the push falls off with distance and stops at the radius.
			Vector3 away = position - explosionPosition;
			if (away.magnitude > 0)
				velocity += away * (explosionForce / away.magnitude);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += torque;
		}
	}

	public class Collision
	{
	}

	public class AudioSource : Component
	{
		public bool mute;
		public float pitch = 1;
		public float volume = 1;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public struct LayerMask
	{
	}

	public struct RaycastHit
	{
	}
}
