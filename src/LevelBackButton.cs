using UnityEngine;

public class LevelBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		SoundFxManager.instance.PlayButton();
		// The scene loads from clicked only after the half-second punch finishes, so the animation
		// plays first.
		iTween.PunchScale(gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2, "oncomplete", "clicked", "time", 0.5));
	}
	
	void clicked()
	{
		Application.LoadLevel("Start");
	}
}
