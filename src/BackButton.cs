/*
 * Loads the ChooseLevel scene whenever this object's collider receives a mouse press.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    void OnMouseDown()
    {
        Application.LoadLevel("ChooseLevel");
    }

    void SaveLevels()
    {

    }

    void SaveStars()
    {

    }

}
