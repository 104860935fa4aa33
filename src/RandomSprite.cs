/*
 * Picks one sprite at random from the inspector array at start.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour {

	public Sprite[] sprites; // set from the inspector

	void Start () {

		GetComponent<SpriteRenderer> ().sprite = sprites [Random.Range (0, sprites.Length)];

	}
	
	void Update () {
	
	}

}
