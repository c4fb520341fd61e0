/*
 * On Awake, becomes the static instance, counts its direct children as columns and gathers every
 * ColumnStructure in its hierarchy.
 */
using UnityEngine;

public class LevelStructure : MonoBehaviour {
    public int numberOfRows = 5;

    internal int numberOfColumns;
    internal ColumnStructure[] columnStructures;

    public static LevelStructure instance;

	void Awake()
	{
		instance = this;
		numberOfColumns = transform.GetChildCount ();
		
		columnStructures = transform.GetComponentsInChildren<ColumnStructure> ();
	}
	
	void Start () 
	{
	    
	}
   
}
