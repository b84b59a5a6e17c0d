// Unity engine stand-in: a plain stand-in holding only the members that src/ and example/ call, and a frame
// loop (Engine.Frame) that plays the engine's part. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static void Destroy(Component component) {
			component.gameObject.components.Remove(component);
		}
	}

	public struct Vector3 {
		public float x;
	}

	public class Transform {
		public Vector3 localPosition;
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;

		public GameObject() {
			all.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(routine);
		}

		// Scripts may keep Awake, Start and Update private, as Unity allows.
		internal void Call(string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Texture2D : Object {
		public string name;
		public byte[] data;
	}

	public class Material : Object {
		public Texture2D mainTexture;
	}

	public class MeshRenderer : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
	}

	public static class Application {
		public static bool isEditor;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// The engine's part. Each frame the clock moves a fixed step with no real waiting; scripts on active objects
	// get Awake once, then Start before their first Update and Update while enabled; then each coroutine whose
	// wait is over runs to its next yield.
	public static class Engine {
		const float step = 0.125f;
		static Dictionary<IEnumerator, float> waiting = new Dictionary<IEnumerator, float>();

		public static float time { get; private set; }

		// A new scene: the objects and coroutines of the last one are gone.
		public static void Load() {
			GameObject.all.Clear();
			waiting.Clear();
		}

		public static void Frame() {
			time += step;
			foreach(MonoBehaviour script in Scripts().Where(s => !s.awoken)) {
				script.awoken = true;
				script.Call("Awake");
			}
			foreach(MonoBehaviour script in Scripts().Where(s => s.enabled)) {
				if(!script.started) {
					script.started = true;
					script.Call("Start");
				}
				script.Call("Update");
			}
			foreach(IEnumerator routine in waiting.Where(w => w.Value <= time).Select(w => w.Key).ToList()) {
				Resume(routine);
			}
		}

		static List<MonoBehaviour> Scripts() {
			return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Resume(IEnumerator routine) {
			waiting.Remove(routine);
			if(routine.MoveNext()) {
				waiting[routine] = time + (routine.Current is WaitForSeconds wait ? wait.seconds : step);
			}
		}
	}
}
