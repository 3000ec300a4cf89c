using UnityEngine;
using UnityEngine.UI; //required for use of UI Image

//required for this script. if Image does not exist, one will automatically be attached
[RequireComponent(typeof(Image))]      

//special usage script to tween the ALPHA only on
//UGUI Image components
public class TweenImageAlpha : MonoBehaviour
{    
    Image img; //cache variable for perf

    void Awake()
    {
        img = GetComponent<Image>();    //cache this so we dont keep calling GetComponent
    }

    void OnEnable()
    {
        // Color channels range from 0 to 1, so 255 is above the maximum and still gives full
        // opacity.
        img.color = new Color(0,0,0,255);  //set image to black with full ALPHA
        // CrossFadeAlpha animates the canvas renderer alpha and leaves the stored color unchanged,
        // so each enable restarts the fade from fully visible.
        img.CrossFadeAlpha(0, 3, false); //use built in Image function to handle transition. 3 is the duration in seconds, false means time scale is not ignored
    }

	void Update ()
    {
	
	}
}
