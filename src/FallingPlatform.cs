/*
 * Eases a platform back to its starting pose after the Player-tagged object leaves it; before the
 * first exit, and while the player touches it, this script does not move it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FallingPlatform : MonoBehaviour {
	public float smooth = 0.5f;
	
	Vector3 startPos;
	Quaternion startRot;
	Transform offset;
	bool backToStart=false;

	// Use this for initialization
	void Start () {
		startPos = transform.position;
		startRot = transform.rotation;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate()
	{
		if(backToStart)
		{
			// Each step closes smooth * fixedDeltaTime of the remaining gap, e.g. 0.5 * 0.02 = 1%.
			Vector3 lerpPos = Vector3.Lerp(transform.position, startPos, smooth * Time.fixedDeltaTime);
			Quaternion lerpRot = Quaternion.Lerp(transform.rotation, startRot, smooth * Time.fixedDeltaTime);
			
			rigidbody.MovePosition(lerpPos);
			rigidbody.MoveRotation(lerpRot);
		}
	}

	void OnCollisionEnter(Collision who)
	{
		if(who.gameObject.tag == "Player")
		{
			backToStart = false;
		}
	}

	void OnCollisionExit(Collision who)
	{
		if(who.gameObject.tag == "Player")
		{
			backToStart = true;
		}
	}




}
