using UnityEngine;

public class JC_PlayerController : MonoBehaviour {

	//public variables
	public int maxHealth = 3, maxLives = 3, speed = 100, max_Jumps = 2;
	public float jumpHeight = 5, jumpDelaySecs = 1;
	public bool controlled = true, verticalControl = false;
	
	//create "health" per each life, 3 max lives, 3 health points for each

	//private variables
	public int health =0, lives =0;
	private bool hasWon = false;
	private float endTimer = 0,winCamDelay = 1.5f;
	public float restartDelay =3;
	private bool jump = false;
	private bool jumpDelay = false;
	private float currJumpDelayTime =0;
	private int jumpCount = 0;
	
	private bool isDead = false;
	
	GameObject lastCheckPoint;

	private Vector3 originalScale, startPosition;
	// Use this for initialization
	void Start () 
	{
		health = maxHealth;
		lives = maxLives;

		originalScale = transform.localScale;
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		// OutOfBounds collision sets -1 and the trigger sets 0; both fall under 1 and start death.
		if(health < 1)
		{
			isDead = true;
		}



		if(!controlled && isDead == false && hasWon == true)
		{
			//this timer is for after the player wins

			endTimer += Time.deltaTime;
			
			//after the player's has reached the goal, then bounces
			if(endTimer > winCamDelay)
			{
				rigidbody.useGravity = false;

				// Needs a scene object named "Camera" carrying FollowBall.
				GameObject mainCam = GameObject.Find("Camera");
				FollowBall f = mainCam.GetComponent<FollowBall>();
				f.enabled = false;
			}
		}

		if(isDead)
		{

			health = 0;
			// The timer is shared with the win sequence; it is reset only on respawn.
			endTimer += Time.deltaTime;
			controlled= false;

			//freeze player
			rigidbody.isKinematic = true;

			//change scale to equal 0 and then respawn at lastpoint
			transform.localScale = transform.localScale * (1-(endTimer/restartDelay));

			if(endTimer > restartDelay)
			{
				// With no lives left, the whole current scene reloads.
				if(lives == 0)
				{
					Application.LoadLevel(Application.loadedLevel);
				}
				else
				{
					endTimer = 0;
					lives--;
					//reset health
					health = maxHealth;
					isDead = false;
					transform.localScale = originalScale;
					//give player control
					controlled = true;

					GameObject mainCam = GameObject.Find("Camera");
					FollowBall f = mainCam.GetComponent<FollowBall>();
					f.enabled = true;

					// Must be non-kinematic again before MovePosition and the next forces take
					// effect.
					rigidbody.isKinematic = false;


					rigidbody.MovePosition(lastCheckPoint != null ? lastCheckPoint.transform.position : startPosition);
				}
			}
		}
		else
		{

			//check if we are wanting to jump, check if we haven't  double jumped
			if(Input.GetButtonDown("Jump") && jumpCount < max_Jumps && jumpDelay == false)
			{
				// jumpCount returns to 0 only on landing on layer 8 ground, so max_Jumps 2 allows
				// one air jump.
				jumpCount++;
				// Input is read in Update because GetButtonDown lasts one frame and FixedUpdate
				// might skip it; the force is applied there via this flag.
				jump = true;
				jumpDelay = true;
			}
			if(jumpDelay)
			{
				currJumpDelayTime += Time.deltaTime;
				if(currJumpDelayTime > jumpDelaySecs)
				{
					currJumpDelayTime = 0;
					jumpDelay = false;
				}
			}


			// Escape works only while alive, not winning and in control.
			if(isDead == false && hasWon == false && controlled == true)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					Application.LoadLevel("Menu_0");
				}
			
			}
		
		}
			
   }
		

	

	void FixedUpdate()
	{
		if(controlled == false)
		{
			return;
		}
		float moveVertical = 0;
		//get the input
		float moveHorizontal = Input.GetAxis("Horizontal");
		
		//if vertical movement is enabled,
		if(verticalControl)
		{
			moveVertical = Input.GetAxis("Vertical");
		}
		//create a vector 3
		Vector3 movement = new Vector3(moveHorizontal, 0, moveVertical);
		
		//not a straight translation, but to apply force,
		//so reach max speed gradually
		rigidbody.AddForce(movement*speed * Time.deltaTime);
		
		//tell player to jump if jump is true
		if(jump)
		{
			jump = false;
			// Impulse applies the change at once; the velocity gained is jumpHeight divided by
			// mass.
			rigidbody.AddForce(Vector3.up * jumpHeight,ForceMode.Impulse);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		//check if the player has collided with one of the layers

		//wall
		if(collision.gameObject.layer == 8)
		{
			//the point of collision could be multiple, we choose the first [0]

			//if the angle between the contact normal and the upward direction is less than some angle
			if(Vector3.Angle(collision.contacts[0].normal, Vector3.up)<80)
			{
				jumpCount = 0;
			}

		}

		switch(collision.gameObject.tag)
		{
		case "OutOfBounds":
			//die
			health = -1;
			break;
		case "Enemy_1":
			health = health - 1;
			break;
		case "Enemy_2":
			health = health - 1;
			break;
		case "PowerJump":

			break;

		case "Speed":

			break;

		case "MovingPlatform":


			break;


		default:
			break;
		}

	}
	void OnCollisionExit(Collision collision)
	{
		switch(collision.gameObject.tag)
		{
		case "MovingPlatform":
			
			break;
			
		default:
			break;
		}
	}
	void OnTriggerEnter(Collider trigger)
	{

		switch(trigger.tag)
		{
		case "WinTrigger":
			// The trigger object must carry a WinTrigger, which starts the spring animation.
			trigger.gameObject.GetComponent<WinTrigger>().hasWon = true;
			hasWon = true;
			
			//get the material of the collider, remove its bounciness
			collider.material.bounciness = 0;
			
			//stop calling the jump
			controlled = false;
			break;
		case "OutOfBounds":
			//player has fallen off
			health = 0;
			break;
		case "Respawn":
			//change the light for the checkpoint
			if(lastCheckPoint != null)
			{
				// The checkpoint object must have a Light; the previous one turns back to white.
				lastCheckPoint.light.color = Color.white;
			}
			//currently being used to store the player's spawn
			lastCheckPoint = trigger.gameObject;
			lastCheckPoint.light.color = Color.green;
			break;
		default:
			break;
		}


	}
}
