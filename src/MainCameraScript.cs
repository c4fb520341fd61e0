/*
 * Forwards touches as mouse-style messages: each frame it casts a ray from this camera through
 * every touch point and tells the nearest hit object OnMouseDown, OnMouseDrag or OnMouseUp,
 * depending on the touch phase.
 */
using UnityEngine;

public class MainCameraScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        foreach (Touch touch in Input.touches)
        {
            //creates a Ray from the screen at the touch point.
            Ray ray = camera.ScreenPointToRay(touch.position);
            RaycastHit hit;

            if (touch.phase == TouchPhase.Began)
            {
                
                // Only the closest collider on the ray gets the message; a touch over nothing
                // sends none.
                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown");
                }
            }

            if (touch.phase == TouchPhase.Moved)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDrag");
                }
            }

            // A cancelled touch counts as a release.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (Physics.Raycast(ray, out hit)){
                    hit.transform.gameObject.SendMessage("OnMouseUp");
                }
            }
        }
   }
}
