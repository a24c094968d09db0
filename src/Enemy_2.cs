/*
 * A red, kinematic enemy spins in place about the world forward axis. Its first collision with the
 * Player-tagged object parents it to that object, turns it into a falling dynamic body and removes
 * it after five seconds.
 */
using UnityEngine;

public class Enemy_2 : MonoBehaviour {
	//spins around
	//not moving itself
	
	bool captured = false;
	float deathTimer = 0;
	
	public float spinSpeed = 90;
	// Use this for initialization
	void Start () {
		gameObject.renderer.material.color = Color.red;
		rigidbody.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {

		transform.RotateAround(transform.position, Vector3.forward, spinSpeed * Time.deltaTime);
		
		if(captured)
		{
			deathTimer += Time.deltaTime;
			//kill myself
			if(deathTimer > 5)
			{
				Destroy(gameObject);
			}
		}
	}
	
	void OnCollisionEnter(Collision who)
	{
		
		if(who.gameObject.tag == "Player" && captured == false)
		{

			transform.parent = who.transform;
			
			// Pushes it away along the line from the player's center to its own.
			rigidbody.AddForce(transform.position - who.transform.position);
			rigidbody.useGravity = true;
			rigidbody.isKinematic = false;
			
			Destroy(collider);
			Destroy(gameObject, 5);			

			captured = true;
		}
		
		
	}
}
