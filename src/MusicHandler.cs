using UnityEngine;

/// <summary>
/// Picks a random track and fades it in. At phase 3 it silences and swaps the track, then replays
/// it on the title screen.
/// </summary>
public class MusicHandler : MonoBehaviour {

	public AudioClip[] musicTracks;

	public float volumeSpeed; // fading rate (both in first and final moments)

	public float maxVolume; // maximum volume for fade ins/outs

	private int currentPhase;

	void Start () {

		currentPhase = Global.phase;

		// Int Range excludes the max, so any track can play; an empty array throws.
		GetComponent<AudioSource> ().clip = musicTracks[Random.Range (0, musicTracks.Length)];

		GetComponent<AudioSource> ().Play ();

	}


	void Update () {
		
		// slowly fade in if on the title screen/the first or second phase of play
		
		if (Global.phase < 3) {
			
			if (GetComponent<AudioSource> ().volume < maxVolume) {
				
				GetComponent<AudioSource> ().volume += Time.deltaTime * volumeSpeed;
				
			} else {
				
				GetComponent<AudioSource> ().volume = maxVolume;
				
			}
			
		} else if (Global.phase == 3 && currentPhase != 3) {
			
			// Set so this branch runs once per game over.
			currentPhase = 3;
			
			// lower the volume to 0, then pick a new random track and wait for the title screen before resuming play
			
			GetComponent<AudioSource> ().volume = 0; 
			
			PickRandomTrack();
			
		}
		
		// Play restarts at volume 0, and the fade-in above raises it.
		if (currentPhase == 3 && Global.phase == 0) {
			
			GetComponent<AudioSource> ().Play();
			
			currentPhase = 0;
			
		}

	}

	void PickRandomTrack() {

		GetComponent<AudioSource> ().clip = musicTracks[Random.Range (0, musicTracks.Length)];

	}

}
