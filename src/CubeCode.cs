/*
 * Handles a falling cube's landing on the stack or the ground. A landing within 0.1 units
 * horizontally of the cube below counts as perfect and extends the combo, while any other landing
 * resets it. A settled cube is frozen and becomes the camera target, and Proceed removes this
 * component so it reacts to nothing further. Hitting the ground or an already used cube after the
 * game has started calls Lose, which ends the round, records scores and lets every stacked cube
 * fall.
 */
using UnityEngine;
using System.Collections;

public class CubeCode : MonoBehaviour
{
    public float maxSpeed;

    public bool used;

    public Sprite loseFace;

    public AudioClip pop;
    public AudioClip hit;
    public AudioClip lose;

    string scoreText;
    void Start()
    {
        used = false;
    }

    void Update()
    {
        // Speed is capped only in phase 1, so cubes fall freely in other phases, including the
        // collapse after Lose.
        if (rigidbody2D.velocity.magnitude > maxSpeed && Global.phase == 1)
        {
            rigidbody2D.velocity = (rigidbody2D.velocity.normalized) * maxSpeed;
        }
    }

    void OnCollisionEnter2D (Collision2D collision)
    {
        if (collision.collider.name.StartsWith("Cube"))
        {
            // A cube that is already part of the stack being hit again, such as by a falling
            // neighbour, ends the round during phases 1 and 2.
            if(collision.collider.gameObject.tag == "Used" && Global.gameStarted)
            {
                if(Global.phase == 1 || Global.phase == 2)
                    Lose();
            }
            else
            {
                // The cube that was landed on is marked Used, so a later collision against it
                // counts as a loss.
                collision.collider.gameObject.tag = "Used";

                if (Global.phase > 0 && Global.phase < 3)
                {
                    if (Mathf.Abs(collision.collider.transform.position.x - transform.position.x) < 0.1f)
                    {
                        if (Global.phase != 0)
                        {
                            GetComponent<AudioSource>().clip = pop;
                            GetComponent<AudioSource>().Play();
                        }
                        GameObject.Find("ComboText").GetComponent<ComboTextHandler>().PlayCombo(false);

                    }
                    else
                    {
                        if (Global.phase != 0)
                        {
                            GetComponent<AudioSource>().clip = hit;
                            GetComponent<AudioSource>().Play();
                        }
                        GameObject.Find("ComboText").GetComponent<ComboTextHandler>().PlayCombo(true);
                    }
                }

                Proceed();
            }
        }
        else if (collision.collider.name.StartsWith("Ground"))
        {
            if(Global.gameStarted)
            {
                if(Global.phase == 1 || Global.phase == 2)
                    Lose();
            }
            else
            {
                // The first ground contact starts the game instead of losing, and gameStarted is
                // set even in phase 0, where Proceed does nothing.
                Proceed();
                Global.gameStarted = true;
            }
        }
    }

    void Proceed()
    {
      
        if (Global.phase != 3 && Global.phase != 0)
        {
            // Freezing the cube and zeroing its rotation keeps the stack straight for the next
            // drop.
            GetComponent<Rigidbody2D>().isKinematic = true;
            transform.eulerAngles = Vector3.zero;

            GameObject.Find("Main Camera").GetComponent<CameraFollow>().lastDrop = transform;

            // Phase is still 1 or 2 here, so SetScore shows only the cube count.
            Global.heightCounter++;
            SetScore();

            Global.phase = 1;
            // This removes only this component, not the cube object, so later collisions on this
            // cube trigger no more scoring or losing.
            Destroy(this);
        }

    }

    void SetScore()
    {
        if (Global.phase == 3)
        {
            // The full summary is shown only after Lose has set phase 3.
            scoreText = "Cubes: " + Global.heightCounter + "\nHighest Stack: " + Global.localHighscore + "\nLongest Perfect Chain: " + Global.bestCombo;
        }
        else
        {
            scoreText = "Cubes: " + Global.heightCounter;
        }

        GameObject.Find("ScoreText").GetComponent<GUIText>().text = scoreText;
        GameObject.Find("ScoreTextShadow").GetComponent<GUIText>().text = scoreText;
    }

    void Lose()
    {
        GetComponent<AudioSource>().clip = lose;
        GetComponent<AudioSource>().Play();

        GameObject.Find("ResetButton").GetComponent<Animator>().SetTrigger("FadeIn");

        // The face is taken to be the second child, so a cube needs at least two children.
        transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = loseFace;
        Global.phase = 3;
        SetScore();

        Global.PostScore();

        // Both tagged groups are made dynamic so the whole stack, and any cube still falling,
        // collapses under physics.
        GameObject[] physObjects = GameObject.FindGameObjectsWithTag("Used");
        foreach (GameObject phys in physObjects)
        {
            phys.GetComponent<Rigidbody2D>().isKinematic = false;
        }

        physObjects = GameObject.FindGameObjectsWithTag("Cube");
        foreach (GameObject phys in physObjects)
        {
            phys.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
}
