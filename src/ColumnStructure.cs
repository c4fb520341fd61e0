/*
 * Data-only component holding four inspector-set arrays; it runs no code.
 */
using UnityEngine;

public class ColumnStructure : MonoBehaviour {
    public PlayingObjectAllTypes[] spawnThisAfterBoom;
    public PlayingObjectAllTypes[] itemAvailability;
    public int[] jelly;
    public int[] jelly2;
}
