// Smooth look script to store in the camera pivot
using UnityEngine;

public class FollowBall : MonoBehaviour
{
	// The player is the target the camera will follow - drag the player in the inspector
	public Transform target;
	
	//for a 2d platform
	//the higher the zoom, the farther away from the object
	//make sure it is a positive number
	public int zoom;
	// desired smoothing time when following - 0.4 is a fairly smooth transition, 0.1 is a bit more snappy
	// make sure it isn't zero! or the camera won't follow anymore
	
	public float smoothTime = 0.3f; 
	
	// the height relative to the target when following
	// the larger the number, the higher the camera is
	public float height = 0.1f; 
	public float heightDamp = 2;
	
	private Transform thisTrans; // to store our transform to save lookups
	
	/// <summary>
	/// Holds SmoothDamp's running speed between steps; resetting it would jolt the camera.
	/// </summary>
	private Vector2 velocity;
	

	
	void Start ()
	{
		// Start must run before FixedUpdate uses thisTrans, and target must be assigned.
		thisTrans = transform; // store our transform so we don't need to look it up each frame
	}

	
	// FixedUpdate is called once per fixed timestep
	void FixedUpdate ()
	{
		Vector2 newPos;

		//only doing x and y position, so these are the 2 dimensions
		newPos.y = thisTrans.position.y +height;
		

		// smoothly transition between the camera position, and the position it should be in to be following the player
		newPos.x = Mathf.SmoothDamp(thisTrans.position.x, target.position.x, ref velocity.x, smoothTime);
		// height is added to the current y before damping, so the camera climbs each step until
		// the pull toward target.y balances it. A larger height settles higher.
		newPos.y = Mathf.SmoothDamp(newPos.y, target.position.y, ref velocity.y, smoothTime);
		
		//do zoom if the zoom value has been chosen
		float zoomValue;
		// With zoom 10 and the target at z 0, the camera sits at z -10. zoom 0 or less keeps the
		// current z.
		if(zoom > 0)
			zoomValue = (target.position.z-zoom);
		else
			zoomValue = thisTrans.position.z;

		//only change the x and y value
		thisTrans.position = new Vector3(newPos.x,newPos.y,zoomValue);
	}
}
