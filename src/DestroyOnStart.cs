/*
 * Destroys its own GameObject in Awake, so it never reaches Start.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour {
    void Awake() {
        Destroy(gameObject);
    }
}
