/*
 * Drives a tap-and-hold swing: pressing connects the player's Rigidbody2D to a hook's
 * HingeJoint2D, and releasing destroys that joint so the player flies free. While attached, Update
 * draws a line to the hook and turns the sprite toward it. A GameOver trigger plays a sound, shows
 * an interstitial ad and reloads the scene. A Finish trigger stops input, frees all hooks and asks
 * CanvasScript for the level-complete panel. Interstitial ads are requested in both Awake and
 * Start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Player : MonoBehaviour {

	public static Player instance;

	public ParticleSystem finishEffects;
	public GameObject[] hooks;

	/// <summary>
	/// isMoving is true while attached to a hook, and gameOver blocks input once Finish is reached.
	/// </summary>
	bool isMoving, gameOver;

	public HingeJoint2D activeHook;
	public PhysicsMaterial2D physicsMaterial;

	public Sprite activehookSprite, deactivehookSprite, playerBallSprite, playerFinishSprite, playerHangSprite;

	Rigidbody2D rb2d;
	LineRenderer line;
	TrailRenderer trail;

	[HideInInspector]
	public Vector3 startPos;

	float rotationSpeed;
	Animator animator;
	SpriteRenderer playerSpriteRenderer;

	public GameObject currentHook;

	Vector2 velocity, lastPos;

	CanvasScript cScript;

	Vector2 dir;
	float angle;

	private void Awake() {
		instance = this;
		RequestInterstitialAds ();
	}

	private void Start () {

		RequestInterstitialAds ();

		gameOver = false;

		// Time.timeScale is global and stays at the 0.5 set on Finish across a scene reload, so it
		// is reset here.
		Time.timeScale = 1;

		rotationSpeed = 1000f;
		transform.position = startPos;
		line = GetComponent<LineRenderer>();
		rb2d = GetComponent<Rigidbody2D>();

		playerSpriteRenderer = GetComponent<SpriteRenderer>();
		animator = GetComponent<Animator>();
		trail = GetComponent<TrailRenderer>();
		cScript = FindObjectOfType<CanvasScript>();

		// This needs a non-empty hooks array whose first hook carries a HingeJoint2D.
		activeHook = hooks[0].GetComponent<HingeJoint2D> ();

	}

	void AttachingToHook () {

        cScript.audioSource.PlayOneShot(cScript.swing);

		GetComponent<SpriteRenderer>().sprite = playerHangSprite;

		trail.enabled = false;

		// A release destroys the joint that activeHook points to, and Unity's == then reports it
		// as null, so the else branch reconnects to the fresh joint added to currentHook.
		if (activeHook != null) {

			activeHook.connectedBody = rb2d;
			currentHook = activeHook.gameObject;

			activeHook.GetComponent<SpriteRenderer>().sprite = activehookSprite;

			isMoving = true;
			line.enabled = true;

			// The initial push is 1000 / 60, about 16.7 units per second, at any frame rate.
			rb2d.velocity = new Vector2(rotationSpeed / 60f, 0);

		} else if (activeHook == null) {

			activeHook = currentHook.GetComponent<HingeJoint2D> ();
			activeHook.connectedBody = rb2d;

			isMoving = true;
			line.enabled = true;

			rb2d.velocity = new Vector2(rotationSpeed / 60f, 0);

		} 

	}

	void dettachingToHook () {

		isMoving = false;	
		line.enabled = false;

		trail.enabled = true;
			// Every joint on the hook is removed so none stays connected to the player.
			var joints = currentHook.GetComponents<HingeJoint2D>();
		foreach(var joint in joints){
			Destroy(joint);
		}
		currentHook.GetComponent<SpriteRenderer>().sprite = deactivehookSprite;

		playerSpriteRenderer.sprite = playerBallSprite;

		// A new, unconnected joint is added so the hook can be grabbed again.
		currentHook.AddComponent<HingeJoint2D> ();
	}

	private void Update () {

		if(!gameOver){
		
		if (Input.GetMouseButtonDown (0)) {
			AttachingToHook ();
		}
		if (Input.GetMouseButtonUp (0)) {
			dettachingToHook ();
		}

		if (isMoving) {

			line.SetPosition(0, transform.position);
			line.SetPosition(1, currentHook.transform.position);

			dir = rb2d.velocity;

			// The player rotates around the hook only while moving upward, by dir.x degrees per
			// second; at 16.7 and 60 fps that is about 0.28 degrees per frame.
			if(dir.y>0){
			transform.RotateAround(currentHook.transform.position, Vector3.forward, this.dir.x * Time.deltaTime);

			// This local dir hides the field for the rest of the block.
			var dir = currentHook.transform.position - transform.position;
			// Normalizing Vector
			dir.Normalize();
			// Calculate the Angle
			float ang = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			// Subtracting 90 points the sprite's up axis at the hook, and at 60 fps the Slerp
			// moves about a sixth of the way there each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, ang - 90), Time.deltaTime*10);

		}

			}
	}
	}

	private void OnTriggerEnter2D (Collider2D collider) {

		if(cScript==null){
			return;
		}

		// Once the level-complete panel is showing, later triggers are ignored.
		if (collider.tag == "GameOver" && !cScript.levelCompleteGO.activeInHierarchy) {
			cScript.audioSource.PlayOneShot(cScript.fail);
			showInterstitialAd();
			// The reload waits one second of scaled time.
			Invoke("afteraSec",1f);
		}

		if (collider.tag == "Finish" && !cScript.levelCompleteGO.activeInHierarchy) {

			animator.enabled = false;

			gameOver = true;

			trail.enabled = false;
			line.enabled = false;

			// At half speed, the 0.2-second Invoke below fires after about 0.4 real seconds.
			Time.timeScale = 0.5f;

			for(int i=0;i<hooks.Length;i++){
				Destroy(hooks[i].GetComponent<HingeJoint2D>());
			}

			transform.localEulerAngles = new Vector3(0,0,-90);

			rb2d.AddForce(new Vector2(1, 0) * rotationSpeed);

			playerSpriteRenderer.sprite  = playerFinishSprite;

			Instantiate(finishEffects.gameObject,transform.position-new Vector3(1,0,0),Quaternion.Euler(new Vector3(0,90,0)));

			rb2d.freezeRotation = true;

			cScript.Invoke("LevelCompletePanel",0.2f);

		}

	}

	InterstitialAd interstitial;
	private AdRequest request;

	public void showInterstitialAd() {
		if (interstitial.IsLoaded()) {
			interstitial.Show ();
			Debug.Log ("SHOW AD XXX");
		}
	}

	public void RequestInterstitialAds() {

		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);

		// GetInt returns 0 for a missing key, so ads are non-personalized ("npa" set to 1) unless
		// the flag is exactly 1.
		if (PlayerPrefs.GetInt ("PR#1#GDPR") == 1) {
			request = new AdRequest.Builder ()
				.Build();
		} else {
			request = new AdRequest.Builder ()
				.AddExtra ("npa", "1")
				.Build ();
		}

		interstitial.OnAdClosed += Interstitial_OnAdClosed;

		// Load the interstitial with the request.
		interstitial.LoadAd(request);

		Debug.Log ("AD LOADED XXX");

	}

	private void Interstitial_OnAdClosed (object sender, EventArgs e) {
	}


	void afteraSec(){
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

}
