using UnityEngine;

public class HealthCubeRotation : MonoBehaviour {

	public Vector3 rotation;

	public bool isDead;
	public bool randomRotation;
	Quaternion rotRand;
	// Use this for initialization
	void Start () {
		if(randomRotation)
			rotRand = UnityEngine.Random.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		// Without randomRotation, rotRand is the all-zero default and this adds nothing. Its
		// components are used as degrees per frame.
		transform.Rotate(rotRand.x, rotRand.y, rotRand.z);
		transform.Rotate(rotation);
	}
}
