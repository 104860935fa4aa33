/*
 * Types out one randomly chosen comment letter by letter and holds it for duration seconds. It
 * then hides itself and its comment box, choosing the next comment beforehand so that reactivation
 * starts fresh.
 */
using UnityEngine;
using System;

public class CommentText : MonoBehaviour {

    public string[] comments;

    public float speed;
    public float duration;

    public Transform commentBox;

    string comment = string.Empty;

    float letterCount;

    bool finished;
    bool textComplete;

    float timeStart;

	// Use this for initialization
	void Start () {

        finished = false;
        textComplete = false;

        comment = comments[UnityEngine.Random.Range(0, comments.Length)];
        letterCount = 0;
        Debug.Log(comment);
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void FixedUpdate()
    {
        if (letterCount < comment.Length)
        {
            // speed is in letters per second, and the fraction carries over so slow speeds still
            // reveal whole letters over several steps.
            letterCount += Time.deltaTime * speed;

            GetComponent<GUIText>().text = comment.Substring(0, (int)letterCount);
        }
        else if(!textComplete)
        {
            textComplete = true;
            // The hold starts when typing ends, measured on the level clock.
            timeStart = Time.timeSinceLevelLoad;
        }

        if(textComplete)
        {
            if(Time.timeSinceLevelLoad > timeStart + duration)
            {
                finished = true;
            }
        }

        if (finished)
        {
            // Start is not called again when the object is reactivated, so Reset clears the flags
            // and picks the next comment before the object is hidden.
            Reset();
            gameObject.SetActive(false);
            commentBox.gameObject.SetActive(false);
        }
    }

    void Reset()
    {

        finished = false;
        textComplete = false;

        GetComponent<GUIText>().text = string.Empty;
        comment = comments[UnityEngine.Random.Range(0, comments.Length)];
        letterCount = 0;
        Debug.Log(comment);
    }
}
