using UnityEngine;

public class GotoLevelOnEnter : MonoBehaviour {

	public string level;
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
			// The name "Quit" calls Application.Quit.
			if(level == "Quit")
				{
					Application.Quit();
				}
			
			// level must name a scene included in the build.
			Application.LoadLevel(level);
		}
	}
}
