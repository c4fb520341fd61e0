/*
 * Pulses the button's scale every frame. A press plays a sound and a one-second punch animation,
 * and the animation's completion callback loads ChooseLevel.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

    
        
	// Use this for initialization
	void Start () {
	
	}

    void OnMouseDown()
    {
        SoundFxManager.instance.PlayButton();
        iTween.PunchScale(this.gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2,"oncomplete","clicked", "time", 1));

    }


    void clicked()
    {
        Application.LoadLevel("ChooseLevel");

    }
	// Update is called once per frame
	void Update () {

        float Thrust = 1.0f;
        // Dividing the sine by 8 keeps the scale between 0.875 and 1.125.
        float Scalerad = (Mathf.Sin(Thrust * Time.time) / 8) + 1;
        Vector3 Scale = new Vector3(Scalerad, Scalerad, 1);

        transform.localScale = Scale;
	}
}
