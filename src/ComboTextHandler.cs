/*
 * Shows the "Perfect! xN" combo text on this object's GUIText and on a child's GUIText. Each
 * perfect landing gives it a random bright colour, full opacity and a large font, and FixedUpdate
 * then fades the alpha and shrinks the font back toward smallFontSize.
 */
using UnityEngine;

public class ComboTextHandler : MonoBehaviour {

    public Transform child;

    public int bigFontSize;
    public int smallFontSize;

    public float fadeSpeed;
    public float shrinkSpeed;

    Vector4 newColor;
    Vector4 childColor;
    
    float GUITextSize;

	// Use this for initialization
	void Start () {

        // The child's colour stays black, and only its alpha is changed afterward.
        newColor = new Color(0, 0, 0, 0);
        childColor = newColor;
	}
	
	// Update is called once per frame
	void Update () {

        
	}

    void FixedUpdate()
    {

        // Both alphas fall at fadeSpeed per second until they reach zero or below, and then writes
        // stop.
        if (newColor.w > 0)
        {
            newColor.w -= Time.deltaTime * fadeSpeed;
            childColor.w -= Time.deltaTime * fadeSpeed;

            GetComponent<GUIText>().color = newColor;
            child.GetComponent<GUIText>().color = childColor;
        }

        // The size is written before it is reduced; with bigFontSize 60, shrinkSpeed 100 and a
        // 0.02 s step, it drops 2 per step, and the last size written stays just above
        // smallFontSize.
        if (GUITextSize > smallFontSize)
        {
            GetComponent<GUIText>().fontSize = (int)GUITextSize;
            child.GetComponent<GUIText>().fontSize = (int)GUITextSize;
            GUITextSize -= Time.deltaTime * shrinkSpeed;
        }
    }

    public void PlayCombo(bool resetCombo)
    {
        // A miss only zeroes the counter, so text already shown keeps fading out on its own.
        if(resetCombo)
        {
            Global.comboCounter = 0;
        }
        else
        {
            Global.comboCounter++;
            // The best combo is updated before the text is shown, so Global.bestCombo already
            // includes this landing.
            Global.checkCombo();
            setColour();
            setSize();
            setText();
        }
    }

    void setColour()
    {
        // Each channel stays at or above 0.3 so the colour never comes out near black.
        newColor.x = Random.Range(0.3f, 1f);
        newColor.y = Random.Range(0.3f, 1f);
        newColor.z = Random.Range(0.3f, 1f);
        newColor.w = 1f;
        childColor.w = 1;

        GetComponent<GUIText>().color = newColor;
    }

    void setSize()
    {
        GUITextSize = bigFontSize;

        GetComponent<GUIText>().fontSize = (int)GUITextSize;
        child.GetComponent<GUIText>().fontSize = (int)GUITextSize;
    }

    void setText()
    {
        GetComponent<GUIText>().text = "Perfect! x" + Global.comboCounter;
        child.GetComponent<GUIText>().text = "Perfect! x" + Global.comboCounter;
    }
}
