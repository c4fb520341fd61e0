/*
 * Moves the object vertically every frame and reverses direction once its height passes end going
 * up or drops below start going down, so it bounces between those bounds.
 */
using UnityEngine;

public class MoveUpDown : MonoBehaviour {

    float move;

    public float start;

    public float moveSpeed = 0.1f;
    public int direction = 1;
    public float end = 9.0f;



    // Use this for initialization
    void Start () {


	
	}
	
	// Update is called once per frame
	void Update () {
        // Multiplying by deltaTime makes moveSpeed a rate in units per second, independent of
        // frame rate.
        move = (direction * moveSpeed) * Time.deltaTime;
        transform.position = new Vector3(transform.position.x, transform.position.y + move, transform.position.z);

        if (direction == 1)
        {
            if (transform.position.y > end)
            {
                direction = -1;
            }
        }else
        {
            if (transform.position.y < start)
            {
                direction = 1;
            }
            
        }

	}

        
}
