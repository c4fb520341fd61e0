using UnityEngine;

/// <summary>
/// One tutorial step. Vector2 fields hold column (x) and row (y).
/// </summary>
public class TutorialSettings : MonoBehaviour {

	public bool Vectical;
	public bool OnlyInfo;
	public float InfoTimer = 5f;
	public bool ShowStones;
	public bool ShowPush;
	public Vector2 MoveFrom;
	public Vector2 MoveTo;
	public Vector2[] AdditionalObjects;
	public string TutorialText;
	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}
}
