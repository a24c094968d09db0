/*
 * Shows the player's lives as a row of HUD cubes parented here and spaced along x. Cubes are added
 * when lives exceed the list's count and removed from its end when lives fall below it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthCubes : MonoBehaviour {
	//how much space between each
	public float spacing = 0.3f;
	public JC_PlayerController player;

	public List<GameObject> cubes;
	// Use this for initialization
	void Start () {
		cubes = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		if(player.lives > cubes.Count)
		{
			for(int i=0;i<player.lives;i++)
			{
				GameObject cube = Instantiate(Resources.Load("World/HUD/HealthCube")) as GameObject;
				cube.transform.position = transform.position + new Vector3(spacing * i, 0, 0);
				cube.transform.parent = transform;
				cubes.Add(cube);
			}
		}
		else if(player.lives < cubes.Count)
		{
			// Only one cube goes per frame, so losing two lives takes two frames.
			GameObject cube = cubes[cubes.Count -1];
			cubes.RemoveAt(cubes.Count-1);
			Destroy(cube);
		}
	}
}
