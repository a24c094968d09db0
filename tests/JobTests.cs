/*
 * Runs the game scripts inside Host: each test builds a small scene by hand, drives it with
 * Host.SetAxis, Press, Frame, Touch, Enter and DrawGizmos, then asserts on transforms, velocities,
 * colours and what the scripts asked of the host (levels, quit, gizmo lines). The helpers Thing,
 * Ball, Cam and Checkpoint give objects the Rigidbody, Collider, Renderer, Camera or Light that
 * the scripts look up on them. The constructor wipes Host's static state before each test. Frame
 * counts stand for time: each frame adds Time.deltaTime, 0.02 s, to Host.time, so 50 frames make
 * one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the stand-in keeps its scene in static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// a test for each thing the scripts do, with the branches it rests on; each starts from an empty scene
public class JobTests {
	/// <summary>
	/// Host.Clear also sets Application.isPlaying back to true and isEditor to false, which the
	/// moving-platform test changes.
	/// </summary>
	public JobTests () { Host.Clear(); }

	static GameObject Thing (string name, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.AddComponent<Rigidbody>();
		g.AddComponent<Collider>();
		g.AddComponent<Renderer>();
		return g;
	}

	static JC_PlayerController Ball () { return Thing("Ball", "Player").AddComponent<JC_PlayerController>(); }

	static FollowBall Cam (Transform target) {
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		FollowBall follow = cam.AddComponent<FollowBall>();
		follow.target = target;
		return follow;
	}

	static GameObject Checkpoint () {
		GameObject g = Thing("Checkpoint", "Respawn");
		g.AddComponent<Light>();
		return g;
	}

	/// <summary>
	/// The press lasts only the first of the 60 frames, 1.2 s in all; the tests read the y velocity
	/// left afterwards, expecting 5 more for each jump the ball accepts.
	/// </summary>
	static float Jump (JC_PlayerController ball) {
		Host.Press("Jump");
		Host.Frame(60);
		return ball.rigidbody.velocity.y;
	}

	/// <summary>
	/// Compares the squared distance with the squared tolerance, so no square root is needed; the
	/// default tolerance is 0.001.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual, float within = 0.001f) {
		Vector3 d = expected - actual;
		Assert.True(d.x * d.x + d.y * d.y + d.z * d.z < within * within, expected + " expected, " + actual + " found");
	}

	[Fact]
	public void RollOnlyWhileControlled () {
		JC_PlayerController ball = Ball();
		ball.controlled = false;
		Host.SetAxis("Horizontal", 1);
		Host.SetAxis("Vertical", 1);
		Host.Frame(10);
		// While controlled is false, ten frames of full Horizontal and Vertical input leave the
		// velocity at zero.
		Near(new Vector3(), ball.rigidbody.velocity);
		ball.controlled = true;
		Host.Frame();
		// One frame with Horizontal at 1 adds 0.04 to x; z stays 0 while verticalControl is off.
		Near(new Vector3(0.04f, 0, 0), ball.rigidbody.velocity);
		ball.verticalControl = true;
		Host.Frame();
		// With verticalControl on, the next frame adds 0.04 to both x and z: (0.04 + 0.04, 0,
		// 0.04).
		Near(new Vector3(0.08f, 0, 0.04f), ball.rigidbody.velocity);
	}

	[Fact]
	public void JumpAndDoubleJumpUntilLanding () {
		JC_PlayerController ball = Ball();
		GameObject ground = Thing("Ground");
		ground.layer = 8;
		// First jump gives 5, the double jump 10, and a third one in the air is refused, so 10
		// stays; touching the layer-8 ground from above allows jumping again, giving 15.
		Assert.Equal(5, Jump(ball));
		Assert.Equal(10, Jump(ball));
		Assert.Equal(10, Jump(ball));
		Host.Touch(ball.gameObject, ground, Vector3.up);
		Assert.Equal(15, Jump(ball));
	}

	[Fact]
	public void JumpTooSoonOrFromSteepWallRefused () {
		JC_PlayerController ball = Ball();
		GameObject wall = Thing("Wall");
		wall.layer = 8;
		// A Jump pressed in the very first frame is refused: the next Jump gives 5, not 10.
		Host.Press("Jump");
		Host.Frame(10);
		Assert.Equal(5, Jump(ball));
		Assert.Equal(10, Jump(ball));
		// The normal (1, 0.1, 0) is about 84.3° from up (acos of 0.1 / 1.005), too steep to count
		// as ground, so the jump after it is refused and the speed stays 10.
		Host.Touch(ball.gameObject, wall, new Vector3(1, 0.1f, 0));
		Assert.Equal(10, Jump(ball));
	}

	[Fact]
	public void DamageDeathRespawnAndLastLife () {
		JC_PlayerController ball = Ball();
		FollowBall follow = Cam(ball.transform);
		Host.Frame();
		// With no checkpoint touched yet, 160 frames (3.2 s) after falling into the pit the ball
		// is back at the origin.
		ball.transform.position = new Vector3(5, -9, 0);
		Host.Enter(ball.gameObject, Thing("Pit", "OutOfBounds"));
		Host.Frame(160);
		Assert.Equal(new Vector3(), ball.transform.position);
		GameObject checkpoint = Checkpoint();
		checkpoint.transform.position = new Vector3(2, 3, 0);
		Host.Enter(ball.gameObject, checkpoint);
		// A touch with anything tagged Enemy_2 costs one health, 3 down to 2.
		Host.Touch(ball.gameObject, Thing("Enemy", "Enemy_2"), Vector3.up);
		Assert.Equal(2, ball.health);
		// The camera follow is switched off first so the respawn can be seen to turn it back on.
		follow.enabled = false;
		// Touching an OutOfBounds object kills the ball as entering one does.
		Host.Touch(ball.gameObject, Thing("Pit", "OutOfBounds"), Vector3.up);
		Host.Frame(10);
		// Ten frames into dying the ball is uncontrolled, kinematic and shrinking.
		Assert.True(!ball.controlled && ball.rigidbody.isKinematic && ball.transform.localScale.x < 1);
		Host.Frame(150);
		// After this second death the health is full again at 3, one life is gone and the ball is
		// restored at the checkpoint's position.
		Assert.Equal(3, ball.health);
		Assert.Equal(1, ball.lives);
		Assert.Equal(new Vector3(1, 1, 1), ball.transform.localScale);
		Assert.True(ball.controlled && follow.enabled && !ball.rigidbody.isKinematic);
		Assert.Equal(checkpoint.transform.position, ball.transform.position);
		ball.lives = 0;
		Host.Enter(ball.gameObject, Thing("Pit", "OutOfBounds"));
		Host.Frame(160);
		// With no lives left a death asks for the current level, Application.loadedLevel, here 0;
		// Distinct().Single() lets the request repeat over frames but allows no other level.
		Assert.Equal(Application.loadedLevel.ToString(), Host.levels.Distinct().Single());
	}

	[Fact]
	public void CheckpointsTurnGreenThenWhite () {
		JC_PlayerController ball = Ball();
		GameObject first = Checkpoint(), second = Checkpoint();
		Host.Enter(ball.gameObject, first);
		// Entering a checkpoint turns its light green and the one entered before back to white.
		Assert.Equal(Color.green, first.light.color);
		Host.Enter(ball.gameObject, second);
		Assert.Equal(Color.white, first.light.color);
		Assert.Equal(Color.green, second.light.color);
	}

	[Fact]
	public void EscapeAsksForTheMenuOnlyWhileControlled () {
		JC_PlayerController ball = Ball();
		ball.controlled = false;
		// Input.GetKeyDown compares KeyCode.Escape.ToString(), "Escape", with the pressed names,
		// so pressing "Escape" works as the key.
		Host.Press("Escape");
		Host.Frame();
		Assert.Empty(Host.levels);
		ball.controlled = true;
		Host.Press("Escape");
		Host.Frame();
		Assert.Equal(new[] { "Menu_0" }, Host.levels);
	}

	[Fact]
	public void WinSinksSpringsFadesInTextAndJumpLoadsNextLevel () {
		JC_PlayerController ball = Ball();
		FollowBall follow = Cam(ball.transform);
		GameObject goal = Thing("Goal", "WinTrigger");
		WinTrigger win = goal.AddComponent<WinTrigger>();
		win.NextLevel = "Level_2";
		TextMesh text = new GameObject("You Win Text").AddComponent<TextMesh>();
		text.color = new Color(1, 1, 1, 0);
		// Set to 1 so the win trigger can be seen to zero it.
		ball.collider.material.bounciness = 1;
		// One frame first, so each behaviour's Start has run before the trigger is entered.
		Host.Frame();
		Host.Enter(ball.gameObject, goal);
		Assert.True(win.hasWon && !ball.controlled);
		Assert.Equal(0, ball.collider.material.bounciness);
		Host.Frame(60);
		// After 60 frames (1.2 s) the goal has sunk to between −1 and −0.1, while the camera still
		// follows and gravity is still on; 20 frames later both are off.
		Assert.InRange(goal.transform.position.y, -1, -0.1f);
		Assert.True(follow.enabled && ball.rigidbody.useGravity);
		Host.Frame(20);
		Assert.False(follow.enabled || ball.rigidbody.useGravity);
		Host.Frame(100);
		// By frame 181 the goal has risen above 1 and the text has begun to show, but no level is
		// asked for until Jump is pressed.
		Assert.True(goal.transform.position.y > 1 && text.color.a > 0);
		Assert.Empty(Host.levels);
		Host.Press("Jump");
		Host.Frame();
		Assert.Equal(new[] { "Level_2" }, Host.levels);
	}

	[Fact]
	public void WinWithoutTextLoadsNextLevelAtOnce () {
		JC_PlayerController ball = Ball();
		Cam(ball.transform);
		GameObject goal = Thing("Goal", "WinTrigger");
		goal.AddComponent<WinTrigger>().NextLevel = "Level_2";
		Host.Enter(ball.gameObject, goal);
		// Without a TextMesh named You Win Text the next level is asked for without waiting for
		// Jump; First allows the request to repeat.
		Host.Frame(150);
		Assert.Equal("Level_2", Host.levels.First());
	}

	[Fact]
	public void CameraFollowsSmoothlyZoomZeroKeepsZDisabledStays () {
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(10, 4, 0);
		FollowBall follow = Cam(target.transform);
		follow.zoom = 10;
		Host.Frame();
		// One frame moves the camera only part of the way toward x 10.
		Assert.InRange(follow.transform.position.x, 0.01f, 9);
		Host.Frame(200);
		// After 200 frames x sits at 10 to two places, y between 4.1 and 6 above the target, and z
		// at −zoom, −10.
		Assert.Equal(10, follow.transform.position.x, 2);
		Assert.InRange(follow.transform.position.y, 4.1f, 6);
		Assert.Equal(-10, follow.transform.position.z);
		// A zoom of 0 and a target moved to z −7 leave the camera's z at −10.
		follow.zoom = 0;
		target.transform.position = new Vector3(10, 4, -7);
		Host.Frame();
		Assert.Equal(-10, follow.transform.position.z);
		follow.enabled = false;
		Vector3 at = follow.transform.position;
		target.transform.position = new Vector3(50, 4, 0);
		Host.Frame(10);
		// A disabled FollowBall gets no Update, so the camera stays put while the target moves.
		Assert.Equal(at, follow.transform.position);
	}

	[Fact]
	public void SpawnerSpawnsAmountAlongOffset () {
		Host.Hold("Enemies/Enemy_1", Thing("Enemy_1", "Enemy_1").AddComponent<Enemy_1>().gameObject);
		EnemySpawner spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
		spawner.transform.position = new Vector3(1, 0, 0);
		spawner.amount = 3;
		spawner.offset = new Vector3(2, 0, 0);
		spawner.maxScale = 2;
		spawner.minCapScaleFactor = 4;
		spawner.maxCapScaleFactor = 6;
		Host.Frame();
		// Scene order is spawn order; the held prefab is not in Host.scene, so only the copies are
		// found.
		Enemy_1[] enemies = Host.scene.Select(g => g.GetComponent<Enemy_1>()).Where(e => e != null).ToArray();
		Assert.Equal(3, spawner.transform.childCount);
		for (int i = 0; i < 3; i++) {
			// Enemy i sits at position + offset × i: (1, 0, 0), (3, 0, 0), (5, 0, 0).
			Near(new Vector3(1 + 2 * i, 0, 0), enemies[i].transform.position);
			Assert.InRange(enemies[i].transform.localScale.x, 1, 2);
			Assert.InRange(enemies[i].captureScale, 4, 5);
		}
		Host.DrawGizmos();
		// The spawner's gizmo is one line from its position to position + offset, (1, 0, 0) to (3,
		// 0, 0), whatever the amount.
		Assert.Equal(new[] { "line (1.0, 0.0, 0.0) (3.0, 0.0, 0.0)" }, Host.drawn);
	}

	[Fact]
	public void SpawnerSpawnsEnemy2AndRefillsAfterCapture () {
		Host.Hold("Enemies/Enemy_2", Thing("Enemy_2", "Enemy_2").AddComponent<Enemy_2>().gameObject);
		EnemySpawner twos = new GameObject("Spawner").AddComponent<EnemySpawner>();
		twos.type = "Enemy_2";
		twos.amount = 3;
		Host.Hold("Enemies/Enemy_1", Thing("Enemy_1", "Enemy_1").AddComponent<Enemy_1>().gameObject);
		EnemySpawner ones = new GameObject("Spawner").AddComponent<EnemySpawner>();
		ones.amount = 2;
		ones.continuous = true;
		// A delay of 0.1 s is 5 frames.
		ones.delay = 0.1f;
		Host.Frame(20);
		Assert.Equal(3, twos.transform.childCount);
		Assert.Equal(2, ones.transform.childCount);
		// Capturing one enemy takes it out of the spawner's children at once, and the continuous
		// spawner refills within 10 frames.
		Host.Touch(Ball().gameObject, Host.scene.First(g => g.GetComponent<Enemy_1>() != null), Vector3.up);
		Assert.Equal(1, ones.transform.childCount);
		Host.Frame(10);
		Assert.Equal(2, ones.transform.childCount);
	}

	[Fact]
	public void Enemy1IsCapturedByThePlayerOnly () {
		JC_PlayerController ball = Ball();
		ball.transform.localScale = new Vector3(2, 2, 2);
		Enemy_1 enemy = Thing("Enemy_1", "Enemy_1").AddComponent<Enemy_1>();
		enemy.captureScale = 4;
		enemy.transform.position = new Vector3(3, 0, 0);
		Host.Frame();
		Assert.Equal(Color.red, enemy.gameObject.renderer.material.color);
		// A body that is not the player does not capture the enemy.
		Host.Touch(Thing("Rock"), enemy.gameObject, Vector3.up);
		Assert.Null(enemy.transform.parent);
		Host.Touch(ball.gameObject, enemy.gameObject, Vector3.up);
		Host.Frame();
		Assert.Equal(ball.transform, enemy.transform.parent);
		// Once captured the enemy hangs under the ball at half scale, its Collider is gone by the
		// end of the frame, and it moves off with negative x velocity.
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), enemy.transform.localScale);
		Assert.Null(enemy.collider);
		Assert.True(enemy.rigidbody.velocity.x < 0);
		Host.Frame(250);
		// 250 frames, 5 s, after capture the enemy is out of the scene.
		Assert.DoesNotContain(enemy.gameObject, Host.scene);
	}

	[Fact]
	public void Enemy2SpinsAndIsCapturedByThePlayerOnly () {
		JC_PlayerController ball = Ball();
		Enemy_2 enemy = Thing("Enemy_2", "Enemy_2").AddComponent<Enemy_2>();
		enemy.transform.position = new Vector3(0, 2, 0);
		Host.Frame(50);
		Assert.Equal(Color.red, enemy.gameObject.renderer.material.color);
		// A rotation.z of 0.7071, the sine of 45°, matches a 90° turn about z after 50 frames.
		Assert.Equal(0.7071f, enemy.transform.rotation.z, 3);
		Host.Touch(Thing("Rock"), enemy.gameObject, Vector3.up);
		// A touch from a body that is not the player makes the enemy kinematic without capturing
		// it.
		Assert.True(enemy.rigidbody.isKinematic);
		Host.Touch(ball.gameObject, enemy.gameObject, Vector3.up);
		Host.Frame();
		Assert.Equal(ball.transform, enemy.transform.parent);
		// Captured, it is released to gravity and given an upward velocity.
		Assert.True(enemy.rigidbody.useGravity && !enemy.rigidbody.isKinematic && enemy.rigidbody.velocity.y > 0);
		Assert.Null(enemy.collider);
		Host.Frame(250);
		Assert.DoesNotContain(enemy.gameObject, Host.scene);
	}

	[Fact]
	public void FallingPlatformGlidesBackOnlyOnceLeft () {
		GameObject ball = Ball().gameObject;
		FallingPlatform platform = new GameObject("Platform").AddComponent<FallingPlatform>();
		Host.Frame();
		platform.transform.position = new Vector3(0, -5, 0);
		// Moved down and tilted 30° about z, then left by the ball, the platform starts gliding
		// back.
		platform.transform.rotation = Quaternion.Euler(0, 0, 30);
		Host.Part(ball, platform.gameObject);
		Host.Frame(10);
		Host.Touch(ball, platform.gameObject, Vector3.up);
		Vector3 at = platform.transform.position;
		Host.Frame(10);
		Assert.Equal(at, platform.transform.position);
		// A touch freezes it wherever it has got to, here between −4.9 and −4; only leaving again
		// lets it finish the way to the origin and an upright rotation, w near 1.
		Assert.InRange(at.y, -4.9f, -4);
		Host.Part(ball, platform.gameObject);
		Host.Frame(1000);
		Near(new Vector3(), platform.transform.position);
		Assert.Equal(1, platform.transform.rotation.w, 3);
	}

	[Fact]
	public void MovingPlatformGoesThereAndBackAndPreviewsInEditor () {
		// Not playing but in the editor, the gizmos preview the path: a line from the position to
		// position + (5, 5, 0) and a wire cube at time 0.5 along it, 1 + 5 × 0.5 = 3.5.
		Application.isPlaying = false;
		Application.isEditor = true;
		MovingPlatform platform = new GameObject("Platform").AddComponent<MovingPlatform>();
		platform.transform.position = new Vector3(1, 0, 0);
		platform.time = 0.5f;
		Host.DrawGizmos();
		Assert.Equal(new[] { "line (1.0, 0.0, 0.0) (6.0, 5.0, 0.0)", "wire cube (3.5, 2.5, 0.0) (1.0, 1.0, 1.0)" }, Host.drawn);
		Application.isPlaying = true;
		platform.time = 0;
		// One leg takes about 50 frames, 1 s: midway after 26 frames, at the far end after 51,
		// back at the start 51 frames later.
		Host.Frame(26);
		Near(new Vector3(3.5f, 2.5f, 0), platform.transform.position, 0.1f);
		Host.Frame(25);
		Near(new Vector3(6, 5, 0), platform.transform.position, 0.1f);
		Host.Frame(51);
		Near(new Vector3(1, 0, 0), platform.transform.position, 0.1f);
	}

	[Fact]
	public void WaitingPlatformRestsUntilTouchedAndAfterRoundTrip () {
		MovingPlatform platform = new GameObject("Platform").AddComponent<MovingPlatform>();
		platform.waits = true;
		platform.transform.position = new Vector3(1, 0, 0);
		// A waiting platform does not move until something touches it.
		Host.Frame(20);
		Assert.Equal(new Vector3(1, 0, 0), platform.transform.position);
		Host.Touch(Ball().gameObject, platform.gameObject, Vector3.up);
		Host.Frame(26);
		Assert.True(platform.transform.position.y > 2);
		Host.Frame(80);
		Vector3 at = platform.transform.position;
		Host.Frame(20);
		// After a round trip it rests again at its start.
		Assert.Equal(at, platform.transform.position);
		Near(new Vector3(1, 0, 0), at, 0.1f);
	}

	[Fact]
	public void HealthBarCentredAndScaledByHealth () {
		JC_PlayerController ball = Ball();
		GUITexture texture = new GameObject("Health Bar").AddComponent<GUITexture>();
		texture.pixelInset = new Rect { width = 200, height = 20 };
		texture.gameObject.AddComponent<HealthBarGUI>().player = ball;
		Host.Frame();
		// On the 800 × 600 screen a 200-wide bar is centred at x (800 − 200) / 2 = 300, with y at
		// 570.
		Assert.Equal(new Rect { x = 300, y = 570, width = 200, height = 20 }, texture.pixelInset);
		ball.health = 2;
		Host.Frame();
		// Health 2 of 3 scales the width to 200 × 2 / 3, about 133.333.
		Assert.Equal(200 * 2 / 3f, texture.pixelInset.width, 3);
	}

	[Fact]
	public void LifeCubesInARowTurnAndGoOnePerLifeLost () {
		GameObject cube = new GameObject("HealthCube");
		cube.AddComponent<HealthCubeRotation>().rotation = new Vector3(0, 10, 0);
		Host.Hold("World/HUD/HealthCube", cube);
		JC_PlayerController ball = Ball();
		HealthCubes cubes = new GameObject("HUD").AddComponent<HealthCubes>();
		cubes.transform.position = new Vector3(1, 2, 0);
		cubes.player = ball;
		cubes.spacing = 0.5f;
		Host.Frame(2);
		Assert.Equal(3, cubes.transform.childCount);
		for (int i = 0; i < 3; i++)
			Near(new Vector3(1 + 0.5f * i, 2, 0), cubes.cubes[i].transform.position);
		// A rotation.y of 0.0872, the sine of 5°, matches one 10° turn about y: cubes made during
		// the first frame start in the second and turn once there.
		Assert.Equal(0.0872f, cubes.cubes[0].transform.rotation.y, 3);
		ball.lives = 1;
		Host.Frame();
		// Lives dropping from 3 to 1 remove one cube next frame and the other within 5 more
		// frames.
		Assert.Equal(2, cubes.transform.childCount);
		Host.Frame(5);
		Assert.Equal(1, cubes.transform.childCount);
		HealthCubeRotation spinner = new GameObject("Spinner").AddComponent<HealthCubeRotation>();
		spinner.randomRotation = true;
		Host.Frame();
		Assert.NotEqual(Quaternion.identity, spinner.transform.rotation);
	}

	[Fact]
	public void LevelTriggersActOnThePlayerOnly () {
		JC_PlayerController ball = Ball();
		FollowBall follow = Cam(ball.transform);
		GameObject exit = Thing("Exit"), stop = Thing("Stop"), still = Thing("Still"), rock = Thing("Rock");
		exit.AddComponent<GotoLevelOnEnter>().level = "Quit";
		stop.AddComponent<DisableControlsOnEnter>();
		still.AddComponent<DisableCameraFollowOnEnter>().cam = follow.GetComponent<Camera>();
		foreach (GameObject trigger in new[] { exit, stop, still })
			Host.Enter(rock, trigger);
		// Triggers entered by a body that is not the player change nothing.
		Assert.True(ball.controlled && follow.enabled && !Host.quit);
		Assert.Empty(Host.levels);
		foreach (GameObject trigger in new[] { exit, stop, still })
			Host.Enter(ball.gameObject, trigger);
		Assert.False(ball.controlled || follow.enabled);
		Assert.True(Host.quit);
		// A level named Quit both sets Host.quit and is asked for as a level.
		Assert.Equal(new[] { "Quit" }, Host.levels);
	}
}
