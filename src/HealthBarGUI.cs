/*
 * Centers a GUITexture bar near the top of the screen, then sets its width each frame to the
 * player's health fraction.
 */
using UnityEngine;

public class HealthBarGUI : MonoBehaviour {

	public JC_PlayerController player;
	float startWidth;
	// Use this for initialization
	void Start () {

		startWidth = guiTexture.pixelInset.width;

		Rect p = guiTexture.pixelInset;
		p.y = Screen.height - p.height - 10;
		p.x = (Screen.width - startWidth) /2;
		guiTexture.pixelInset = p;
	}
	
	// Update is called once per frame
	void Update () {

		// The cast avoids integer division: 2 of 3 health gives two thirds of the start width.
		float percentage = (float)player.health / player.maxHealth;

		Rect p = guiTexture.pixelInset;
		p.width = percentage * startWidth;
		guiTexture.pixelInset = p;
	}
}
