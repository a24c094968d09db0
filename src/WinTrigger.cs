/*
 * Plays the goal's win sequence once hasWon is set from outside: the goal sinks, springs upward,
 * then fades in a win text and waits for Jump or Fire1 before loading NextLevel.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class WinTrigger : MonoBehaviour {
	public float winSceneLength = 5, springheight = 1;
	public bool hasWon;
	float winTimer = 0;
	Vector3 startPos;
	public string NextLevel;
	bool nextLevelSwitch = false;
	// Use this for initialization
	void Start () {
		rigidbody.isKinematic = true;
		startPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if(hasWon)
		{
			Vector3 newPos = transform.position;
			winTimer += Time.deltaTime;
			if(winTimer < winSceneLength/2)
			{

				// The interpolant runs from 0 to 1 over half the scene; with length 5 and
				// springheight 1, it sinks one unit in 2.5 s.
				newPos.y = Mathf.Lerp(startPos.y, startPos.y-springheight, winTimer/(winSceneLength/2));
				transform.position = newPos;
			
			}
			else if (winTimer < winSceneLength)
			{
				rigidbody.isKinematic = false;
				rigidbody.AddForce(Vector3.up *150, ForceMode.Impulse);
			}
			else
			{
				//WE WIN
				GameObject winText = GameObject.Find("You Win Text");
				TextMesh tm = winText != null ? winText.GetComponent<TextMesh>() : null;
				// Without the text object, the next level loads at once.
				if(tm == null)
				{
					Application.LoadLevel(NextLevel);
					return;
				}
				Color c = tm.color;
				
				//could make a function to fade out
				c.a = c.a + Time.deltaTime;
				tm.color = c;
				nextLevelSwitch = true;
			}
			// Once it rises past its start plus springheight, it is frozen and the timer skips to
			// the text phase.
			if(transform.position.y > startPos.y + springheight)
			{
				rigidbody.isKinematic = true;
				winTimer = winSceneLength;
			}



		}

		if(nextLevelSwitch)
		{
			if(Input.GetAxis("Jump") > 0 || Input.GetAxis("Fire1") > 0)
			{
				Application.LoadLevel(NextLevel);
			}
		}
	}
}
