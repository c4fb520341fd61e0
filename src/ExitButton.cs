using UnityEngine;

public class ExitButton : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
	print ("start");
	}
	
	void OnMouseDown()
	{
		print ("colide");
		Application.Quit();
	}

	// Update is called once per frame
	void Update () {
		 // Only on Android, holding Home, Escape or Menu quits; it is checked every frame.
		 if( Application.platform == RuntimePlatform.Android  )
		 {
		 	if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
		 	{
		  		Application.Quit();
		  		return;
		 	}
		 }
		
	}
}
