using UnityEngine;

public class CameraMove : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
    /// <summary>
    /// No caller in this class, so renaming it can break callers that use its name.
    /// </summary>
    void Moved()
    {
        SimpleLevelManager.instance.isMovingLevel = false;
    }
}
