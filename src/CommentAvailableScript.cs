using UnityEngine;

/// <summary>
/// Marks roughly chance percent of spawned objects as having a comment and gives them a
/// question-mark child.
/// </summary>
public class CommentAvailableScript : MonoBehaviour {

    public bool commentAvailable;

    public Transform questionMark;

    public int chance;

    Transform questionMarkInstance;

	// Use this for initialization
	void Start () {

        commentAvailable = false;

        // Random.Range with ints returns 0 to 99, so a chance of 0 never succeeds and 100 always
        // does.
        if(Random.Range(0, 100) < chance)
        {
            commentAvailable = true;
            questionMarkInstance = (Transform)Instantiate(questionMark, transform.position, transform.rotation);
            questionMarkInstance.parent = transform;
        }     
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
