/*
 * Gives the sprite a random opaque colour once at start, with each channel between 0.2 and 1.
 */
using UnityEngine;

public class RandomColour : MonoBehaviour {

	private Vector4 newColour;

	void Start () {
	
		newColour = new Vector4 (0f, 0f, 0f, 1f);
		
		GetComponent<SpriteRenderer> ().color = GetRandomColour ();


	}

	void Update () {
	

	}

	private Color GetRandomColour() {
		
		newColour.x = Random.Range (0.2f, 1f); 
		
		newColour.y = Random.Range (0.2f, 1f);
		
		newColour.z = Random.Range (0.2f, 1f);

		return newColour;

	}

}
