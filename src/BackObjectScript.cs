using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

/// <summary>
/// Holds only row and column selection flags, with no behaviour of its own.
/// </summary>
public class BackObjectScript : MonoBehaviour {

    public bool SelectedRow = false;
    public bool SelectedColumn = false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
