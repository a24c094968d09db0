// A stand-in for Unity's UnityEngine, not the engine: the objects and components that the scripts live in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public string name;

	// a copy of a GameObject, in the scene, with copies of its components and their field values
	public static Object Instantiate (Object original) {
		// Unlike Unity's, this copies only a GameObject, fails to cast any other Object, and
		// leaves out the original's children.
		GameObject o = (GameObject)original, copy = new GameObject(o.name + "(Clone)");
		copy.tag = o.tag;
		copy.layer = o.layer;
		copy.transform.position = o.transform.position;
		copy.transform.rotation = o.transform.rotation;
		copy.transform.localScale = o.transform.localScale;
		foreach (Component c in o.components.Where(c => !(c is Transform))) {
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = copy;
			copy.components.Add(k);
		}
		return copy;
	}

	// removed at the end of the frame that it falls due in
	public static void Destroy (Object obj, float t = 0) {
		Host.destroys.Add(new KeyValuePair<Object, float>(obj, Host.time + t));
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	public Transform transform;
	internal List<Component> components = new List<Component>();

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Host.scene.Add(this);
	}

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Light light { get { return GetComponent<Light>(); } }

	public static GameObject Find (string name) { return Host.scene.Find(g => g.name == name); }

	public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

	// adds what [RequireComponent] asks for first
	public Component AddComponent (Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(r.type) == null)
				AddComponent(r.type);
		// Unity calls Awake on a new component at once; this stub calls nothing here, and Start
		// waits for Host.Frame.
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
}

public class Component : Object {
	public GameObject gameObject;

	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
}

public class Transform : Component {
	Vector3 worldPosition;
	Transform parentTransform;
	List<Transform> children = new List<Transform>();
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);

	// in the world; the children move with it
	public Vector3 position {
		get { return worldPosition; }
		// Only position passes to children here; Unity also turns and scales children with their
		// parent.
		set {
			Vector3 move = value - worldPosition;
			worldPosition = value;
			foreach (Transform child in children)
				child.position += move;
		}
	}

	// the world position stays
	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}
	}

	public int childCount { get { return children.Count; } }

	public void Rotate (Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

	public void RotateAround (Vector3 point, Vector3 axis, float angle) {
		Quaternion turn = Quaternion.AngleAxis(angle, axis);
		position = point + turn * (position - point);
		rotation = turn * rotation;
	}
}

public enum ForceMode { Force, Impulse }

// no solver: forces change the velocity, and the host's physics step moves a body that is not kinematic by it
public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	/// <summary>
	/// Unity pulls such a body down each physics step; this stub keeps the flag but never applies
	/// gravity.
	/// </summary>
	public bool useGravity = true;
	bool kinematic;

	// a body made kinematic stops
	public bool isKinematic {
		get { return kinematic; }
		set {
			kinematic = value;
			if (value)
				velocity = new Vector3();
		}
	}

	public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
		velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
	}

	public void MovePosition (Vector3 position) { transform.position = position; }
	public void MoveRotation (Quaternion rot) { transform.rotation = rot; }
}

public class PhysicMaterial {
	public float bounciness;
}

public class Collider : Component {
	public PhysicMaterial material = new PhysicMaterial();
}

public class Material {
	public Color color = Color.white;
}

public class Renderer : Component {
	Material instance;
	// each renderer gets its own material when first asked
	public Material material { get { return instance ?? (instance = new Material()); } }
}

public class Light : Behaviour {
	public Color color = Color.white;
}

public class Camera : Behaviour {
}

public class GUITexture : Behaviour {
	public Rect pixelInset;
}

public class TextMesh : Component {
	public Color color = Color.white;
}

public struct ContactPoint {
	public Vector3 normal;
}

public class Collision {
	public GameObject gameObject;
	public ContactPoint[] contacts;

	public Transform transform { get { return gameObject.transform; } }
}

public enum KeyCode { Escape }

public class RequireComponent : Attribute {
	public Type type;

	public RequireComponent (Type requiredComponent) { type = requiredComponent; }
}

}
