using UnityEngine;

public class DisableCameraFollowOnEnter : MonoBehaviour {
	public Camera cam;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider who)
	{
		if(who.tag == "Player")
		{
			// Needs cam set to an object with a FollowBall. Once disabled, the camera stays where
			// it stopped.
			cam.GetComponent<FollowBall>().enabled = false;
		}

	}
}
