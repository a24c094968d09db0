using UnityEngine;

public class Enemy_1 : MonoBehaviour {
	
	bool captured = false;
	float deathTimer = 0;

	
	GameObject follow;
	public int captureScale = 20;
	//could delete later, but this is just for now
	public float followSpeed = 0.3f;
	// Use this for initialization

	void Start () {
		gameObject.renderer.material.color = Color.red;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(captured)
		{
			deathTimer += Time.deltaTime;
			
			//could delete later, but this is just for now
			rigidbody.AddForce(follow.transform.position - transform.position);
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
			follow = who.gameObject;
			
			
			// captureScale is a divisor, so it must be nonzero. For example, player scale 1 and
			// captureScale 20 gives 0.05.
			transform.localScale = who.transform.localScale/captureScale;
			transform.parent = who.transform;
			// Removing the collider stops repeat hits, so each enemy hurts the player only once.
			Destroy(collider);
			
			captured = true;
		}
		
		
	}
}
