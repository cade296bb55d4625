/*
 * Drives the level through Level.Build and Level.Play and checks the console lines that the game
 * and the stubs print; xUnit makes a new instance for each test, and its constructor points
 * Console.Out at a fresh StringWriter. Build clears the stub's objects, pending Invokes and mouse
 * state, but PlayerPrefs and Time are static and carry over between builds in one process.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests {

	readonly System.IO.StringWriter console = new();

	public GameTests () => Console.SetOut(console);

	// A null move is an empty frame.
	string Play (params string[] moves) {
		// Clearing first makes the result hold only this call's output.
		console.GetStringBuilder().Clear();
		foreach (var move in moves) Level.Play(move);
		return console + "";
	}

	[Fact]
	public void Swing () {
		var player = Level.Build();
		var (body, trail, hook) = (player.GetComponent<Rigidbody2D>(), player.GetComponent<TrailRenderer>(), player.hooks[0]);
		var joint = hook.GetComponent<HingeJoint2D>();
		// The hook's joint was empty after Build, so "down" alone must connect the ball's body to
		// the first hook.
		Assert.Contains("sound: swing\ndown: ball hang, rope True", Play("down"));
		Assert.Equal((body, "hook active", false), (joint.connectedBody, hook.GetComponent<SpriteRenderer>().sprite.name, trail.enabled));
		body.velocity = new Vector2(60, 1);
		Play("wait");
		Assert.Equal(.0524, player.transform.position.x, 4);
		Assert.Equal(.0005, player.transform.position.y, 4);
		Assert.StartsWith("up: ball ball, rope False", Play("up"));
		var fresh = hook.GetComponent<HingeJoint2D>();
		// The old joint compares equal to null because the stub's Destroy removed it and flagged
		// it destroyed, so GetComponent now finds a different joint with no body.
		Assert.Equal((true, null, "hook", true), (joint == null, fresh.connectedBody, hook.GetComponent<SpriteRenderer>().sprite.name, trail.enabled));
		Play("down");
		Assert.Same(body, fresh.connectedBody);
	}

	[Fact]
	public void FallAndConsent () {
		Level.Build();
		Assert.Contains("sound: fail\ninterstitial ad YOUR_INTERSTITIAL_AD_UNIT_ID, non-personalised: True", Play("GameOver"));
		// Nothing reloads within 58 empty frames after GameOver, but the reload comes in the next
		// three.
		Assert.DoesNotContain("scene loaded", Play(new string[58]));
		Assert.Contains("scene loaded: Level1", Play(new string[3]));
		PlayerPrefs.SetInt("PR#1#GDPR", 1);
		Level.Build();
		// The pref is back to 0 when GameOver plays, yet the ad is personalised, so consent is
		// read during Build.
		PlayerPrefs.SetInt("PR#1#GDPR", 0);
		Assert.Contains("non-personalised: False", Play("GameOver"));
	}

	[Fact]
	public void Goal () {
		var player = Level.Build();
		Assert.Contains("Finish: ball finish, rope False, panel False", Play("down", "Finish"));
		Assert.All(player.hooks, hook => Assert.Null(hook.GetComponent<HingeJoint2D>()));
		Assert.Equal(.5f, Time.timeScale);
		// After Finish halves the time scale, the panel stays hidden for 20 frames and shows
		// within 5 more.
		Assert.DoesNotContain("panel True", Play(new string[20]));
		Assert.Contains("panel True", Play(new string[5]));
		Assert.DoesNotMatch("sound|ball ball|ball hang", Play("up", "down", "GameOver"));
	}

	[Fact]
	public void BannerAndMenu () {
		Level.Build();
		// Reading the writer directly sees Build's own output, where the banner ad is printed.
		Assert.Contains("XXXXXXXXXX: SmartBanner, Bottom", console + "");
		Assert.Matches("Unity ad for game YOUR_UNITY_GAME_ID\n.*\nscene loaded: LevelSelection\n", Play("ShowAds", "LevelSelection"));
	}

	[Fact]
	public void NoCanvas () {
		Level.Build(withCanvas: false);
		Assert.DoesNotMatch("sound|interstitial|finish", Play("GameOver", "Finish"));
	}

}
