/*
 * Cycles a dfLabel through TextEntries by fading each string in, holding it, fading it out, then
 * moving to the next and wrapping to the first. FixedUpdate starts one coroutine per phase, and
 * transitionCompleted stops it from starting another while one runs.
 */
using UnityEngine;
using System.Collections;

public class TextRotator : MonoBehaviour {

	public System.Collections.Generic.List<string> TextEntries = new System.Collections.Generic.List<string>();
	private dfLabel label;
	public float FadeInTime = 1;

    public float StayTime = 1;

    public float FadeOutTime = 1;
	
	int currentTextIndex = 0;
	
	/// <summary>
	/// The phase to start next is 0 for fade in, 1 for hold and 2 for fade out, and each coroutine
	/// sets the following phase when it finishes.
	/// </summary>
	int state = 0;
	
	bool transitionCompleted = true;
	
	// Use this for initialization
	void Start () {
		label = GetComponent<dfLabel>();
	}
	
    void FixedUpdate()
    {
		if(!transitionCompleted) {
			return;
		}
		
		switch(state) {
		case 0: //Start of new Text
			StartCoroutine(ShowText());
			break;
		case 1:
			StartCoroutine(KeepText());
			break;
		case 2:
			StartCoroutine(HideText());
			break;
		}
    }
	
	System.Collections.IEnumerator ShowText() {
        // TextEntries needs at least one entry, or this indexing throws.
        label.Text = TextEntries[currentTextIndex];
		transitionCompleted = false;

        dfAnimatedFloat opacity = new dfAnimatedFloat(0f, 1f, FadeInTime);
        while (opacity < 1f)
        {
            label.Opacity = opacity;
            yield return null;
        }
        label.Opacity = 1;
		transitionCompleted = true;
		state = 1;
	}
	
	System.Collections.IEnumerator KeepText() {
		transitionCompleted = false;

        // The value counts down over StayTime only as a timer, and the label's opacity stays at 1.
        dfAnimatedFloat opacity = new dfAnimatedFloat(1f, 0f, StayTime);
        while (opacity > 0f)
        {
            yield return null;
        }
		transitionCompleted = true;
		state = 2;
	}
	
	System.Collections.IEnumerator HideText() {
		transitionCompleted = false;

        dfAnimatedFloat opacity = new dfAnimatedFloat(1f, 0f, FadeOutTime);
        while (opacity > 0f)
        {
            label.Opacity = opacity;
            yield return null;
        }
        label.Opacity = 0;
		transitionCompleted = true;
		
		state = 0;
		
		currentTextIndex++;
		
		// Index wraps after the last entry, so with three entries it runs 0, 1, 2, 0.
		if(currentTextIndex > TextEntries.Count - 1) {
			currentTextIndex = 0;
		}	
	}
}
