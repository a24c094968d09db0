// A stand-in for Unity's UnityEngine, not the engine: its statics, and Host, the host's part that Unity plays.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Time {
	public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

public static class Input {
	// a pressed button counts 1 on its axis for that frame
	public static float GetAxis (string axisName) { return Host.axes.GetValueOrDefault(axisName) + (Host.pressed.Contains(axisName) ? 1 : 0); }
	public static bool GetButtonDown (string buttonName) { return Host.pressed.Contains(buttonName); }
	public static bool GetKeyDown (KeyCode key) { return Host.pressed.Contains(key.ToString()); }
}

public static class Application {
	public static int loadedLevel;
	public static bool isPlaying = true, isEditor;

	/// <summary>
	/// This only records the name, unlike Unity, which loads the level.
	/// </summary>
	public static void LoadLevel (string name) { Host.levels.Add(name); }
	public static void LoadLevel (int index) { Host.levels.Add(index.ToString()); }
	public static void Quit () { Host.quit = true; }
}

public static class Screen {
	public static int width = 800, height = 600;
}

public static class Resources {
	public static Object Load (string path) { return Host.prefabs.GetValueOrDefault(path); }
}

public static class Gizmos {
	public static void DrawLine (Vector3 from, Vector3 to) { Host.drawn.Add("line " + from + " " + to); }
	public static void DrawWireCube (Vector3 center, Vector3 size) { Host.drawn.Add("wire cube " + center + " " + size); }
}

// Not Unity's API: the controls of the host that loads the scripts, for the example and the tests.
public static class Host {
	public static List<GameObject> scene = new List<GameObject>();
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static HashSet<string> pressed = new HashSet<string>();
	// what the scripts asked of the host: levels to load, to quit, gizmos drawn
	public static List<string> levels = new List<string>(), drawn = new List<string>();
	public static bool quit;
	internal static float time;
	internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

	// empty the scene, and forget all that was asked
	public static void Clear () {
		scene.Clear(); prefabs.Clear(); axes.Clear(); pressed.Clear(); levels.Clear(); drawn.Clear(); destroys.Clear();
		quit = false;
		time = 0;
		Application.isPlaying = true;
		Application.isEditor = false;
	}

	// hold a prefab under a Resources path, out of the scene
	public static void Hold (string path, GameObject prefab) {
		scene.Remove(prefab);
		prefabs[path] = prefab;
	}

	// an axis stays where it is set; a button or key is pressed for the next frame
	public static void SetAxis (string axisName, float value) { axes[axisName] = value; }
	public static void Press (string buttonOrKey) { pressed.Add(buttonOrKey); }

	// Start once for each enabled behaviour, FixedUpdate, the physics step, Update, then the destroys that fall due
	public static void Frame (int count = 1) {
		for (int i = 0; i < count; i++) {
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			Broadcast("FixedUpdate");
			foreach (Rigidbody body in scene.Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic))
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			Broadcast("Update");
			foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= time).ToList()) {
				destroys.Remove(due);
				GameObject g = due.Key as GameObject;
				if (g != null) {
					scene.Remove(g);
					// Only this object leaves the scene; its children stay, unlike Unity, which
					// destroys them with it.
					g.transform.parent = null;
				}
				else
					((Component)due.Key).gameObject.components.Remove((Component)due.Key);
			}
			time += Time.deltaTime;
			pressed.Clear();
		}
	}

	// make a and b touch, the contact normal as given for a and reversed for b
	public static void Touch (GameObject a, GameObject b, Vector3 normal) { Collide("OnCollisionEnter", a, b, normal); }
	public static void Part (GameObject a, GameObject b) { Collide("OnCollisionExit", a, b, Vector3.up); }

	// make who enter the trigger; each side gets the other's Collider
	public static void Enter (GameObject who, GameObject trigger) {
		Send(trigger, "OnTriggerEnter", who.GetComponent<Collider>());
		Send(who, "OnTriggerEnter", trigger.GetComponent<Collider>());
	}

	// the editor's gizmos
	public static void DrawGizmos () {
		foreach (MonoBehaviour b in Behaviours())
			Call(b, "OnDrawGizmos");
	}

	static void Collide (string message, GameObject a, GameObject b, Vector3 normal) {
		Send(a, message, new Collision { gameObject = b, contacts = new[] { new ContactPoint { normal = normal } } });
		Send(b, message, new Collision { gameObject = a, contacts = new[] { new ContactPoint { normal = normal * -1 } } });
	}

	static void Send (GameObject g, string message, object arg) {
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			Call(b, message, arg);
	}

	// a message for each enabled behaviour that has started
	static void Broadcast (string message) {
		foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started))
			Call(b, message);
	}

	static List<MonoBehaviour> Behaviours () { return scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

	// Unity sends messages to private methods by name
	static void Call (MonoBehaviour b, string message, params object[] args) {
		MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
			method.Invoke(b, args);
	}
}

}
