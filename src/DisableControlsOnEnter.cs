using UnityEngine;

public class DisableControlsOnEnter : MonoBehaviour {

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
			// With controlled false, the player's FixedUpdate returns early, so input stops moving
			// the ball.
			who.GetComponent<JC_PlayerController>().controlled = false;
		}
	}
}
