using UnityEngine;

public class LogoScript : MonoBehaviour {

	//for fade out
	public GameObject Fade;
	
	// Use this for initialization
	void Start () {
	//delayed move
	Invoke("delay",2);
	}
	
	/// <summary>
	/// Runs 2 s after Start; the logo moves to (0,0,-10) over 0.6 s, and the rotation punch begins
	/// 0.2 s in.
	/// </summary>
	void delay ()
	{
		Vector3 MovePosition = new Vector3(0, 0, -10);
		
		//move logo to new position
		iTween.MoveTo(gameObject, iTween.Hash("position", MovePosition, "time", 0.6, "EaseType" , "easeOutCubic", "onComplete", "onPosition" ));
		
		Vector3 PunchRotation = new Vector3(2, 2, 25);
		iTween.PunchRotation(gameObject, iTween.Hash("amount", PunchRotation, "time",1, "delay" , 0.2));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void onPosition()
	{
		//wait for animation end n fadeout
		Invoke("FadeOut", 3);
	}
	
	/// <summary>
	/// Starts 3 s after the move ends; the 2 s fade ends with the scene at index 1 loading.
	/// </summary>
	void FadeOut()
	{
	   //fadeout animation
	   iTween.ColorTo(Fade, iTween.Hash("time" , 2, "color" , Color.black, "oncomplete" , "changeScene"));
	  
	   //delayed scene change
	   Invoke("changeScene", 2);
	}
	
	
	void changeScene()
	{
		print("change scene start");
		Application.LoadLevel(1);
	}
	

}
