using UnityEngine;
using System;

public class EnemySpawner : MonoBehaviour {
	//how many enemies it will spawn
	
	public int amount = 1;
	public float minScale = 1f,maxScale = 1f;
	public string type = "Enemy_1";

	public int minCapScaleFactor = 1,maxCapScaleFactor = 1;
	
	//if true, spawn enemies over time
	// if false, spawn them all when it starts
	public bool continuous = false;
	
	//time spacing between spawning
	public float delay = 0;
	public Vector3 offset;
	
	public Vector3 offsetRandom;
	
	
	private float delayTime;
	// Use this for initialization
	void Start () {
	
		//spawn all enemies
		if(continuous == false)
		{
			Spawn(amount);
		}
	}
	
	
	
	
	
	void Spawn(int howMany){
		
		// type is used twice: as the prefab name under Resources/Enemies, and as the component
		// name looked up below.
		GameObject enemy = Resources.Load("Enemies/" + type) as GameObject;
		//spawn the correct amount
		for(int i=0;i<howMany;i++)
		{
			float randScale = UnityEngine.Random.Range(minScale, maxScale);
			// The int overload excludes the max, so 1..3 gives 1 or 2, and equal bounds always
			// give the min.
			int randCapScale = UnityEngine.Random.Range(minCapScaleFactor, maxCapScaleFactor);
			// The float range works with the bounds in either order, so each axis lands within
			// ±offsetRandom.
			Vector3 randOffset = new Vector3(UnityEngine.Random.Range(offsetRandom.x, -offsetRandom.x),
			                                 UnityEngine.Random.Range(offsetRandom.y, -offsetRandom.y),
			                                 UnityEngine.Random.Range(offsetRandom.z, -offsetRandom.z));

			GameObject instance = (GameObject)Instantiate(enemy);
			// Parenting lets childCount track live enemies. A captured enemy is reparented to the
			// player, which frees a slot.
			instance.transform.parent = transform;
			// The offset scales with index i, so i=0 sits at offset zero. Spawn(1) always places
			// at i=0, with no offset.
			instance.transform.position = transform.position + (offset + randOffset) * i;
			instance.transform.localScale = instance.transform.localScale * randScale;
			// If type names a component other than Enemy_1, the cast gives null and captureScale
			// keeps its prefab value.
			Enemy_1 e = instance.GetComponent(type) as Enemy_1;
			if(e != null)
				e.captureScale = randCapScale;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
		if(continuous)
		{
			//if we are continuously spawning, count out the amount of time between spawn in delay
			delayTime += Time.deltaTime;
			
			
			if(delayTime > delay)
			{
			
				delayTime = 0;
				

				//first look at the transform and see how many children does it have that means there are still enemies
				if(transform.childCount < amount)
				{
					//spawn an enemy at a time
					Spawn(1);
				}
			}
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawLine(transform.position, transform.position + offset);
	}
}
