// The start: plays the host's part that Unity plays. It lays out one small level as its scene would,
// with blank prefabs as its assets would hold them, then runs the scripts through the stand-in's controls.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	static JC_PlayerController ball;
	static HealthCubes cubes;

	static GameObject Thing (string name, string tag, Vector3 position) {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = position;
		g.AddComponent<Rigidbody>();
		g.AddComponent<Collider>();
		g.AddComponent<Renderer>();
		return g;
	}

	static void Say (string step, string what) {
		// {0,-22} pads the step name on the right to 22 characters so the values line up; each
		// line reads the ball and HUD fields as they are at the moment Say is called.
		Console.WriteLine("{0,-22} ball {1} health {2} lives {3} cubes {4}; {5}", step, ball.transform.position, ball.health, ball.lives, cubes.cubes.Count, what);
	}

	static void Main () {
		// Hold takes the enemy out of the scene and files it under its Resources path, so it runs
		// no frames itself and only copies made from it show up in Host.scene.
		Host.Hold("Enemies/Enemy_1", Thing("Enemy_1", "Enemy_1", new Vector3()).AddComponent<Enemy_1>().gameObject);
		GameObject cube = new GameObject("HealthCube");
		cube.AddComponent<HealthCubeRotation>().rotation = new Vector3(0, 2, 0);
		Host.Hold("World/HUD/HealthCube", cube);

		ball = Thing("Ball", "Player", new Vector3(0, 1, 0)).AddComponent<JC_PlayerController>();
		GameObject ground = Thing("Ground", "Untagged", new Vector3());
		// Layer 8 is the layer the tests give the ground and walls the ball lands on.
		ground.layer = 8;
		FollowBall follow = new GameObject("Camera").AddComponent<FollowBall>();
		follow.gameObject.AddComponent<Camera>();
		follow.target = ball.transform;
		follow.zoom = 10;
		GameObject checkpoint = Thing("Checkpoint", "Respawn", new Vector3(0, 1, 0));
		checkpoint.AddComponent<Light>();
		EnemySpawner spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
		spawner.transform.position = new Vector3(5, 1, 0);
		spawner.amount = 2;
		spawner.offset = new Vector3(1, 0, 0);
		MovingPlatform lift = Thing("Lift", "MovingPlatform", new Vector3(8, 0, 0)).AddComponent<MovingPlatform>();
		lift.waits = true;
		Thing("Falling Platform", "Untagged", new Vector3(6, 0, 0)).AddComponent<FallingPlatform>();
		GameObject pit = Thing("Pit", "OutOfBounds", new Vector3(0, -20, 0));
		GameObject goal = Thing("Goal", "WinTrigger", new Vector3(14, 5, 0));
		goal.AddComponent<WinTrigger>().NextLevel = "Level_2";
		TextMesh text = new GameObject("You Win Text").AddComponent<TextMesh>();
		text.color = new Color(1, 1, 1, 0);
		cubes = new GameObject("HUD").AddComponent<HealthCubes>();
		cubes.player = ball;
		GUITexture bar = cubes.gameObject.AddComponent<GUITexture>();
		bar.pixelInset = new Rect { width = 200, height = 20 };
		cubes.gameObject.AddComponent<HealthBarGUI>().player = ball;

		// The first frame runs each behaviour's Start before any FixedUpdate or Update; nothing in
		// the level has started before this call.
		Host.Frame();
		Host.Enter(ball.gameObject, checkpoint);
		Say("start", "checkpoint green " + checkpoint.light.color.Equals(Color.green) + ", health bar at x " + bar.pixelInset.x + " y " + bar.pixelInset.y + ", enemies spawned " + spawner.transform.childCount);
		// An axis keeps its value until set again, so all of the next 100 frames, 2 s at 0.02 s
		// each, roll right; it is zeroed right after.
		Host.SetAxis("Horizontal", 1);
		Host.Frame(100);
		Host.SetAxis("Horizontal", 0);
		Say("roll right", "speed " + ball.rigidbody.velocity + ", camera at " + follow.transform.position);
		// A press lasts only one frame; the second frame shows the speed after the jump.
		Host.Press("Jump");
		Host.Frame(2);
		Say("jump", "speed " + ball.rigidbody.velocity);
		Host.Touch(ball.gameObject, ground, Vector3.up);
		// The held prefab is not in Host.scene, so this finds the first spawned copy.
		GameObject enemy = Host.scene.First(g => g.GetComponent<Enemy_1>() != null);
		// Touch gives the ball the normal up and the enemy its reverse.
		Host.Touch(ball.gameObject, enemy, Vector3.up);
		Host.Frame();
		Say("touch an enemy", "it is the ball's child " + (enemy.transform.parent == ball.transform) + ", health bar width " + bar.pixelInset.width + ", spawner holds " + spawner.transform.childCount);
		// Enter sends OnTriggerEnter to the pit with the ball's Collider, then to the ball with
		// the pit's.
		Host.Enter(ball.gameObject, pit);
		Host.Frame(100);
		Say("fall out of bounds", "scale " + ball.transform.localScale + ", controlled " + ball.controlled);
		// 60 more frames, 1.2 s, make 160 since the fall, the span the tests wait for a respawn.
		Host.Frame(60);
		Say("back at checkpoint", "scale " + ball.transform.localScale + ", controlled " + ball.controlled + ", health bar width " + bar.pixelInset.width);
		Host.Touch(ball.gameObject, lift.gameObject, Vector3.up);
		Host.Frame(40);
		Say("ride the lift", "lift at " + lift.transform.position);
		Host.Enter(ball.gameObject, goal);
		Host.Frame(100);
		Say("enter the win trigger", "goal at " + goal.transform.position + ", camera follows " + follow.enabled + ", controlled " + ball.controlled);
		Host.Frame(60);
		Say("win scene ends", "goal at " + goal.transform.position + ", win text alpha " + text.color.a);
		// Jump comes only after the win scene has run its course; before that no level is asked
		// for.
		Host.Press("Jump");
		Host.Frame();
		Say("press Jump", "levels asked for: " + string.Join(", ", Host.levels));
	}
}
