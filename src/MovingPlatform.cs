using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MovingPlatform : MonoBehaviour {

	/// <summary>
	/// A snapshot of the inspector values; shouldRedraw compares against it, and Start refreshes
	/// it.
	/// </summary>
	private float prev_L, prev_H, prev_D, prev_T;
	public float length = 5;
	public float height = 5;
	public float depth, time;
	public float speed = 10;

	public bool waits;
	bool cycle = true;
	bool platformActive = true;
	Vector3 start_destination, end_destination, wantedPos;

	// Use this for initialization
	void Start () {
		
		//set the initial previous values
		prev_L = length;
		prev_H = height;
		prev_D = depth;
		prev_T = time;
		
		//set the starting destination vectors
		start_destination = transform.position;
		// length, height and depth are the travel on x, y and z from the start position.
		end_destination = transform.position + new Vector3(length, height, depth);

		//if the platform should wait, make the platform not do anything until contact
		if(waits)
		{
			platformActive = false;
		}
	}

	// Update is called once per frame
	void Update () {

		//if the platform is active or we are editing the values
		if(platformActive || !Application.isPlaying)
		{
			if(cycle)
			{
				//if the platform is going forwards
				//do a lerpy translation, from start_destination to end_destination
				wantedPos.x = Mathf.Lerp(start_destination.x,end_destination.x,time);
				wantedPos.y = Mathf.Lerp(start_destination.y, end_destination.y, time);
				wantedPos.z = Mathf.Lerp(start_destination.z, end_destination.z, time);
			}
			else
			{
				//if the platform is going backward
				//do a lerpy translation, from end_destination to start_destination
				wantedPos.x = Mathf.Lerp(end_destination.x, start_destination.x, time);
				wantedPos.y = Mathf.Lerp(end_destination.y,start_destination.y, time);
				wantedPos.z = Mathf.Lerp(end_destination.z, start_destination.z, time);
			}
		}


	}
	
	
	/// <summary>
	/// wantedPos comes from Update, so each move uses the time from the last frame.
	/// </summary>
	void FixedUpdate(){
		//if the platform is in an active state
		if(platformActive)
		{
			//time is the time interval (0-->1) that is never more than 1 in any frame. it is used in linear interpolations
			//fixedDeltaTime is the time interval between the current frame and last
			time += Time.fixedDeltaTime * (speed/10);
			
			//if time reaches over 1 (100%) of the cycle, reset back to 0,
			if(time > 1)
			{
				//a full cycle takes (10/speed) seconds
				cycle = !cycle;
				time  = 0;
				// A waiting platform stops only after returning to its start, then waits for the
				// player.
				if(cycle == true && waits == true)
				{
					//if the platform should wait, then the platform becomes in active
					platformActive = false;
				}
			}	

			rigidbody.MovePosition(wantedPos);
		}
	}

	void OnCollisionEnter(Collision who)
	{
		
		if(who.gameObject.tag == "Player")
		{
			//if the activity of the platform is not dependent to the player being on it, then return;
			if(waits == false)
			{
				return;
			}
			platformActive = true;
		}
			
		
	}
	void OnDrawGizmos()
	{
		//only redraw on change
		if(shouldRedraw())
		{
			//reset the values
			Start();
			Update();
		}

		//draw a line between the start and end
		Gizmos.DrawLine(start_destination, end_destination);

		//draw a wire cube with the scale of our object scale
		Gizmos.DrawWireCube(wantedPos,transform.localScale);
	}

	void OnDrawGizmosSelected()
	{
		OnDrawGizmos();
	}

	//return true if we should be drawing scale/position changes in editor mode
	bool shouldRedraw()
	{
		
		if(prev_L != length || prev_H != height || prev_D != depth)
		{
			return true;
		}

		if(Application.isEditor)
		{
			if(Application.isPlaying)
			{
				return false;
			}
			else
			{
				//if time has changed
				if( time != prev_T)
				{
					return true;
				}
				// Moving the platform in the editor shifts the whole path with it.
				if(start_destination != transform.position)
				{
					return true;
				}
			}
		}
		return false;
	}
	
}
