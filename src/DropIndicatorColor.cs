/*
 * Colours one of a row of drop indicators from the shared dropIndex while a round is in phase 1
 * and hides it otherwise. For pos 3, dropIndex 3 gives green, 2 or 4 gives dim green, and any
 * other value gives black.
 */
using UnityEngine;

public class DropIndicatorColor : MonoBehaviour {

    public int pos;

    /// <summary>
    /// Dark green at full alpha marks the neighbours of the current drop slot.
    /// </summary>
    Color midGreen = new Color(0,0.2f,0,1);
    Color invis = new Color(0, 0, 0, 0);
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


	}

    void FixedUpdate()
    {

        if (Global.phase == 1)
        {
            if (Global.dropIndex == pos)
            {
                SetGreen();
            }
            else if (Global.dropIndex == pos - 1 || Global.dropIndex == pos + 1)
            {
                SetMidGreen();
            }
            else
            {
                SetBlack();
            }

        }

        else
        {
            SetInvis();
        }
    
        
       
    }

    void SetBlack()
    {
        GetComponent<SpriteRenderer>().color = Color.black;
    }

    void SetGreen()
    {
        GetComponent<SpriteRenderer>().color = Color.green;
    }

    void SetMidGreen()
    {
        GetComponent<SpriteRenderer>().color = midGreen;
    }

    void SetInvis()
    {
        GetComponent<SpriteRenderer>().color = invis;
    }
}
