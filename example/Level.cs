// Builds a level in place of a scene, then plays the moves typed on the command line.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Level {

	/// <summary>
	/// Hooks hang at height 3; Build places two of them, at x 0 and x 5.
	/// </summary>
	static GameObject Hook (float x) {
		var hook = new GameObject { transform = { position = new Vector3(x, 3, 0) } };
		hook.AddComponent<HingeJoint2D>();
		hook.AddComponent<SpriteRenderer>();
		return hook;
	}

	public static Player Build (bool withCanvas = true) {
		// Clear must run first: it empties the stub's object list and pending Invokes and resets
		// the mouse, so a second Build in the same process starts empty and earlier objects no
		// longer get Update.
		PlayerLoop.Clear();
		SceneManager.LoadScene("Level1");
		new GameObject().AddComponent<AAManager>();
		new GameObject().AddComponent<AdScriptbanner>();
		if (withCanvas) {
			var canvas = new GameObject().AddComponent<CanvasScript>();
			// The stub runs Awake inside AddComponent, so these fields are set after Awake but
			// before the first Frame runs Start.
			canvas.audioSource = canvas.gameObject.AddComponent<AudioSource>();
			canvas.swing = new() { name = "swing" };
			canvas.fail = new() { name = "fail" };
			canvas.levelCompleteGO = new GameObject();
			// The panel starts hidden, so printed lines show "panel False" until
			// LevelCompletePanel runs.
			canvas.levelCompleteGO.SetActive(false);
		}
		var ball = new GameObject();
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<LineRenderer>().enabled = false;
		ball.AddComponent<TrailRenderer>();
		ball.AddComponent<Animator>();
		var player = ball.AddComponent<Player>();
		player.hooks = new[] { Hook(0), Hook(5) };
		player.activehookSprite = new() { name = "hook active" };
		player.deactivehookSprite = new() { name = "hook" };
		player.playerBallSprite = new() { name = "ball" };
		player.playerFinishSprite = new() { name = "finish" };
		player.playerHangSprite = new() { name = "hang" };
		ball.AddComponent<SpriteRenderer>().sprite = player.playerBallSprite;
		player.finishEffects = new GameObject().AddComponent<ParticleSystem>();
		// This one frame runs every Start and a first Update before any move is played.
		PlayerLoop.Frame(1 / 60f);
		return player;
	}

	public static void Play (string move) {
		var player = Player.instance;
		// "down" presses, "up" releases, and any other move, null included, keeps the previous
		// state; the stub reports a press or release only in the first frame after the change.
		Input.mouseHeld = move == "down" || Input.mouseHeld && move != "up";
		// A trigger hit is faked by sending OnTriggerEnter2D to every component on the ball, with
		// a new collider whose object is tagged with the move name.
		if (move is "GameOver" or "Finish") player.gameObject.SendMessage("OnTriggerEnter2D", new GameObject { tag = move }.AddComponent<Collider2D>());
		// Invokes the public AAManager method with the move's name on its shared instance, by
		// reflection.
		if (move is "LevelSelection" or "ShowAds") typeof(AAManager).GetMethod(move).Invoke(AAManager.instance, null);
		PlayerLoop.Frame(1 / 60f);
		// Without a canvas, the ?. yields null, so the panel field prints empty.
		System.Console.WriteLine($"{move}: ball {player.GetComponent<SpriteRenderer>().sprite.name}, rope {player.GetComponent<LineRenderer>().enabled}, panel {Object.FindObjectOfType<CanvasScript>()?.levelCompleteGO.activeInHierarchy}, scene {SceneManager.GetActiveScene().name}");
	}

	static void Main (string[] args) {
		Build();
		foreach (var move in args) Play(move);
	}

}
