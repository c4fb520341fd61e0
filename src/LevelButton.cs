/*
 * Labels the button with its object name; a click loads scene index name plus one.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	
	public int levelNo;
	
	// Use this for initialization
	void Start () 
	{
		(transform.FindChild("Text").GetComponent("TextMesh") as TextMesh).text = this.name;
	}
	
	void OnMouseDown()
	{	
		Application.LoadLevel(int.Parse(this.name)+1);
	}
}
