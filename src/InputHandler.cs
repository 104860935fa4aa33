/*
 * Turns taps and clicks into game and menu actions for a cube-dropping game, and restyles the
 * display whenever the shared Global.phase changes. Start activates Play Games and begins login.
 * Each Update first applies the effects of a new phase, then checks which collider lies under the
 * touch or mouse point. A tap on empty space or ground in phase 1 drops a cube at a spot derived
 * from Global.dropIndex and moves to phase 2, while taps on named buttons start, reset, log in or
 * open the Play Games screens. The hit field carries the touched collider to SpawnComment and
 * SetLoseFace within the same frame.
 */
using UnityEngine;
using GooglePlayGames;
using System;

public class InputHandler : MonoBehaviour {

	/// <summary>
	/// Collider under the latest tap or click; SpawnComment and SetLoseFace read it, and every
	/// Update clears it at the end.
	/// </summary>
	Collider2D hit;
	
	Vector3 wp;

	Vector2 touchPos;

	public Sprite loseFace;

	public Transform block;

	public Transform menuButtons;

	public Transform loggedInButtons;

	public Transform loginButton;

	public Transform currentScore;

	public Transform startButton;

	public Transform statusText;

	public Transform statusTextShadow;

	public Transform banner;

	public Transform commentBox;

	public Transform commentText;

	/// <summary>
	/// Colour of the score text; only its alpha changes, 0 to hide it on the title screen and 1 to
	/// show it in play.
	/// </summary>
	private Vector4 scoreColor;

	private Vector4 childColor; 
	
	private Vector3 newDropPos;

	private int currentPhase;

	void Start () {

		newDropPos = new Vector3 (0f, 0.9f, 0f); 	

		scoreColor = currentScore.GetComponent<GUIText> ().color;

		childColor = new Vector4 (0f, 0f, 0f, 0f);

		// -1 matches none of the phases the switch handles, so the first Update applies the
		// effects of whatever phase is current.
		currentPhase = -1;

		PlayGamesPlatform.DebugLogEnabled = true;

		// Activation must come before Login, which authenticates through Social.localUser.
		PlayGamesPlatform.Activate ();

		Login ();

	}
	
	void Update () {

		// handle effects due to phase changes

		if (Global.phase != currentPhase) {

			switch (Global.phase) {
			
			case 0: // main menu / title screen

				banner.GetComponent<Animator>().SetTrigger("FadeIn");

				scoreColor.w = 0f; 

				childColor.w = 0f;

				currentScore.GetComponent<GUIText>().color = scoreColor; 

				currentScore.GetChild (0).GetComponent<GUIText>().color = childColor; 

				break;
			
			case 1: // first drop / game has not been started yet

				if (Global.gameStarted) {

					statusText.GetComponent<GUIText> ().text = string.Empty;

					statusTextShadow.GetComponent<GUIText> ().text = string.Empty;

				} 

				scoreColor.w = 1f; 
				
				childColor.w = 1f;

				currentScore.GetComponent<GUIText>().color = scoreColor;

				currentScore.GetChild (0).GetComponent<GUIText>().color = childColor;

				break;
			
			case 2: // cube has been dropped and is falling (or has landed)

				break;
			
			case 3: // waiting to return to title screen

				break;
			
			default:

				break;

			}

			currentPhase = Global.phase;

		}

		// detect user input

		if (Input.touchCount == 1) {

			// handle touch input (mobile device compatibility)

			foreach (Touch touch in Input.touches) {

				wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

				touchPos.x = wp.x;

				touchPos.y = wp.y;

				hit = Physics2D.OverlapPoint(touchPos);

				// detect tap (phase one)

				if (hit == null || hit.name.StartsWith("Ground")) {
					
					// A new touch on empty space or ground drops a cube only in phase 1; continue
					// then skips the button checks below, even outside phase 1.
					if (touch.phase == TouchPhase.Began) { 

						if (Global.phase == 1) {

							SpawnNewBlock();

							Global.phase = 2;

						}

						continue;

					}

				}
				
				if (hit != null && touch.phase == TouchPhase.Began) {

					switch (hit.name) {
					
					case "StartButton":
						
						StartGame();

						GetComponent<AudioSource>().Play ();
					
						break;
					
					case "LoginButton":
						
						Login();

						GetComponent<AudioSource>().Play ();
					
						break;
					
					case "AchievementsButton":
						
						Achievements();

						GetComponent<AudioSource>().Play ();
					
						break;
					
					case "LeaderboardButton":
						
						Leaderboard();

						GetComponent<AudioSource>().Play ();
					
						break;
					
					case "ResetButton":
						
						ResetGame();

						GetComponent<AudioSource>().Play ();
					
						break;

						// check for special blocks

					case "Cube(Clone)": 

						// A tapped cube may answer with a comment and a new face; see
						// SpawnComment.
						SpawnComment ();

						GetComponent<AudioSource>().Play ();

						break;

					}
					
				}

			}

		} else if (Input.GetMouseButtonDown (0)){ // for editor testing

			wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			touchPos.x = wp.x;

			touchPos.y = wp.y;

			hit = Physics2D.OverlapPoint(touchPos);
			
			if (hit != null) {

				// Unlike the touch branch, the click sound plays for any collider hit, before its
				// name is checked.
				GetComponent<AudioSource>().Play ();

				switch (hit.name) {
					
				case "StartButton":
					
					StartGame();
					
					break;
					
				case "LoginButton":
					
					Login();
					
					break;
					
				case "AchievementsButton":
					
					Achievements();
					
					break;
					
				case "LeaderboardButton":
					
					Leaderboard();
					
					break;

				case "ResetButton":

					ResetGame();

					break;
					
					// check for special blocks
					
				case "Cube(Clone)": 

					SpawnComment ();
			
					break;
					
				}
				
			}

			// Here the drop check runs after the button switch; in phase 1 a click on nothing or
			// on ground drops a cube.
			if (Global.phase == 1) {
				
				if (hit == null || hit.name.StartsWith("Ground")) {

					SpawnNewBlock();
					
					Global.phase = 2;

				}

			}

		}

		// return / back button function to close

		if (Input.GetKey (KeyCode.Escape)) {

			if (Global.phase == 0) { // back button function when on main screen

				Application.Quit ();
				
			} else { // back button function when in game

				Application.Quit ();

			}

		}

		// Clearing hit stops SpawnComment and SetLoseFace from acting on a collider from an
		// earlier frame.
		hit = null; // force hit to jump back to null

	}

	/// <summary>
	/// Shows the comment box for a cube whose CommentAvailableScript allows it. For any other cube,
	/// a tap in phase 1 counts as a drop, and a tap in other phases does nothing.
	/// </summary>
	private void SpawnComment() {

		// do stuff like activating the comment box, etc.

		if (Global.phase == 1 || Global.phase == 2) {
			
			// touched a behaviouring block

			if (hit.GetComponent<CommentAvailableScript>().commentAvailable) {
				
				// Turning the box and text off and then on makes them run their enable handling
				// again, even if they are already shown.
				commentBox.gameObject.SetActive (false);
				
				commentText.gameObject.SetActive (false);
				
				commentBox.gameObject.SetActive (true);
				
				commentText.gameObject.SetActive (true);
				
				SetLoseFace();
				
			} else if (Global.phase == 1) {
				
				SpawnNewBlock();
				
				Global.phase = 2;
				
			}
			
		}

	}

	private void SetLoseFace() {

		// Expects the tapped cube's second child to hold the face sprite.
		hit.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = loseFace;

	}

	private void ResetGame() {

		//clear all text

		statusText.GetComponent<GUIText>().text = string.Empty; 

		statusTextShadow.GetComponent<GUIText>().text = string.Empty; 

		GameObject.Find ("ResetButton").GetComponent<Animator>().SetTrigger("FadeOut");

		Global.ResetGame ();

		GameObject.Find ("Main Camera").GetComponent<CameraFollow> ().CameraReset ();

		menuButtons.gameObject.SetActive (true);

	}

	private void SetScore() {
	
		GameObject.Find ("ScoreText").GetComponent<GUIText>().text = "Cubes: " + Global.heightCounter; 

		GameObject.Find ("ScoreTextShadow").GetComponent<GUIText>().text = "Cubes: " + Global.heightCounter; 

	}

	#region Google Play Games

	private void Achievements() {

		Social.ShowAchievementsUI ();

	}

	private void Leaderboard() {
		
		Social.ShowLeaderboardUI ();

	}
	
	/// <summary>
	/// The start button stays hidden until the authentication callback runs; the callback shows it
	/// again on both success and failure.
	/// </summary>
	private void Login() {
		
		startButton.gameObject.SetActive (false);

		statusText.GetComponent<GUIText>().text = "Logging in, please wait..."; 

		statusTextShadow.GetComponent<GUIText>().text = "Logging in, please wait..."; 

		Social.localUser.Authenticate ((bool success) => {

			if (success) {
				
				loginButton.gameObject.SetActive (false);
				
				loggedInButtons.gameObject.SetActive (true);

				statusText.GetComponent<GUIText>().text = string.Empty;

				statusTextShadow.GetComponent<GUIText>().text = string.Empty;
				
			} else {

				statusText.GetComponent<GUIText>().text = "Login failed.\nPlease check your connection."; 

				statusTextShadow.GetComponent<GUIText>().text = "Login failed.\nPlease check your connection."; 

			}

			startButton.gameObject.SetActive (true);

		});

	}

	#endregion

	/// <summary>
	/// Begins a round in phase 1. It removes objects tagged Used and Cube left from the previous
	/// round, then hides the menu and writes the score text.
	/// </summary>
	private void StartGame() {
		
		Global.ResetGame ();
		
		banner.GetComponent<Animator>().SetTrigger("FadeOut");
		
		statusText.GetComponent<GUIText>().text = "Tap anywhere to drop a cube\nCubes drop at point along the top\nSome cubes will respond when tapped"; 

		statusTextShadow.GetComponent<GUIText>().text = "Tap anywhere to drop a cube\nCubes drop at point along the top\nSome cubes will respond when tapped"; 

		Global.phase = 1;

		//find all objects and destroy those left from a previous game

		GameObject[] usedObjects = GameObject.FindGameObjectsWithTag ("Used");

		foreach (GameObject o in usedObjects) {

			Destroy(o);

		}

		GameObject[] cubeObjects = GameObject.FindGameObjectsWithTag ("Cube");

		foreach (GameObject c in cubeObjects) {

			Destroy (c);

		}

		menuButtons.gameObject.SetActive (false);
		
		SetScore ();
		
	}
	
	private void SpawnNewBlock() {

		// The new cube is stored as CameraFollow.lastDrop.
		GameObject.Find ("Main Camera").GetComponent<CameraFollow>().lastDrop = (Transform)Instantiate (block, GetDropPos(), block.transform.rotation);

	}

	/// <summary>
	/// Example: dropIndex 0 gives x -0.5, 4 gives 0 and 8 gives 0.5. The y value comes from the
	/// scene object named Drop plus the index, such as Drop4, which must exist.
	/// </summary>
	private Vector3 GetDropPos(){

		// generates the drop position from the current drop index

		newDropPos.x = (Global.dropIndex * 0.125f) - 0.5f;

		newDropPos.y = GameObject.Find ("Drop" + Global.dropIndex).transform.position.y;

		return newDropPos;

	}

}
