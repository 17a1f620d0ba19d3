// Stand-in for the Unity engine (not Unity): the scene, the frame loop and the contacts that
// physics reports, as the stand-in's own calls for the example and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> Scene = new List<GameObject>();
		internal static List<Routine> Routines = new List<Routine>();
		internal static List<(float at, MonoBehaviour owner, string name)> Invokes = new List<(float, MonoBehaviour, string)>();
		internal static List<(float at, GameObject target)> Destroys = new List<(float, GameObject)>();
		internal static int Frame;

		// Empties the scene and resets time and PlayerPrefs.
		public static void Reset()
		{
			Scene.Clear();
			Routines.Clear();
			Invokes.Clear();
			Destroys.Clear();
			PlayerPrefs.Values.Clear();
			Time.time = Time.deltaTime = 0;
		}

		// An object outside the scene: it gets no messages and Find does not see it; Instantiate copies it.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			Scene.Remove(prefab);
			prefab.InScene = false;
			return prefab;
		}

		// One frame: as a scene loads, new scripts wake; then Start, Update, due Invoke calls and
		// coroutines, rigidbodies move by their velocity, LateUpdate, and due destroys.
		public static void Step(float deltaTime)
		{
			Frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			ForScripts(script => script.Wake());
			ForScripts(script =>
			{
				if (!script.Started)
				{
					script.Started = true;
					script.Send("Start");
				}
			});
			ForScripts(script => script.Send("Update"));
			foreach (var call in Invokes.Where(call => call.at <= Time.time).ToArray())
			{
				Invokes.Remove(call);
				if (call.owner.gameObject.InScene)
					call.owner.Send(call.name);
			}
			foreach (Routine routine in Routines.ToArray())
			{
				if (Routines.Contains(routine) && routine.Frame < Frame && routine.Until <= Time.time && routine.Owner.gameObject.Running)
					routine.Next();
			}
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
				body.position += body.velocity * deltaTime;
			ForScripts(script => script.Send("LateUpdate"));
			foreach (var due in Destroys.Where(due => due.at <= Time.time).ToArray())
			{
				Destroys.Remove(due);
				Scene.Remove(due.target);
				due.target.InScene = false;
			}
		}

		// A trigger contact: each object's scripts get the other's collider.
		public static void Trigger(GameObject a, GameObject b)
		{
			a.SendAll("OnTriggerEnter", b.GetComponent<Collider>());
			b.SendAll("OnTriggerEnter", a.GetComponent<Collider>());
		}

		// A solid contact's start (enter) or end.
		public static void Collide(GameObject a, GameObject b, bool enter)
		{
			string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
			a.SendAll(message, new Collision());
			b.SendAll(message, new Collision());
		}

		static void ForScripts(System.Action<MonoBehaviour> send)
		{
			foreach (GameObject go in Scene.ToArray())
			{
				foreach (MonoBehaviour script in go.Components.OfType<MonoBehaviour>().ToArray())
				{
					if (go.Running)
						send(script);
				}
			}
		}
	}

	class Routine
	{
		internal MonoBehaviour Owner;
		internal string Name;
		internal IEnumerator Steps;
		internal float Until;
		internal int Frame;

		internal void Next()
		{
			Frame = Engine.Frame;
			if (!Steps.MoveNext())
				Engine.Routines.Remove(this);
			else
				Until = Steps.Current is WaitForSeconds wait ? Time.time + wait.Seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}
}
