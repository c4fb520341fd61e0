/*
 * Keeps seven pools of PlayingObject instances, one for each of entries 0 to 6 of
 * GameManager.instance.playingObjectPrefabs, so game pieces are reused instead of created and
 * destroyed each time. Start fills each pool with maxCacheFurries disabled copies parented under
 * this manager. SpawnFurrie pops one, enables it and places it, and makes a new one when the pool
 * is empty. DestroyFurrie pushes an object back, or destroys it when its pool is full. Start must
 * have run before either method is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolingManager : MonoBehaviour {

    /// <summary>
    /// Set by the first manager whose Start runs, and other code reaches the pools through it; a
    /// later manager destroys its own GameObject.
    /// </summary>
    internal static ObjectPoolingManager instance = null;
    //Pre intiate Cached Objects
    public List<PlayingObject>    cacheObject1 = null, cacheObject2 = null, cacheObject3 = null, cacheObject4 = null, cacheObject5 = null, cacheObject6 = null, cacheObject7 = null;
    /// <summary>
    /// Used both as the number of copies Start creates per pool and as the cap DestroyFurrie keeps
    /// each pool at; with the default 10, seventy objects exist after Start.
    /// </summary>
    public int maxCacheFurries = 10;
    public int maxCacheParticles = 10;

    void Start()
    {
        if (instance == null)
            instance = this;
        else if (instance != null)
        {
            Destroy(gameObject);
        }

        cacheObject1 = new List<PlayingObject>();
        cacheObject2 = new List<PlayingObject>();
        cacheObject3 = new List<PlayingObject>();
        cacheObject4 = new List<PlayingObject>();
        cacheObject5 = new List<PlayingObject>();
        cacheObject6 = new List<PlayingObject>();
        cacheObject7 = new List<PlayingObject>();


        // The seven loops differ only in prefab index and target list. Adding a prefab means
        // changing a loop, both switches and the field list together.
        for (int i = 0; i < maxCacheFurries; ++i)  
        {
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[0], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject1.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }


        for (int i = 0; i < maxCacheFurries; ++i) 
        {
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[1], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject2.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }


        for (int i = 0; i < maxCacheFurries; ++i) 
        {
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[2], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject3.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }
        



        for (int i = 0; i < maxCacheFurries; ++i) 
        { 
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[3], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject4.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }



        for (int i = 0; i < maxCacheFurries; ++i) 
        { 
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[4], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject5.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }



        for (int i = 0; i < maxCacheFurries; ++i) 
        { 
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[5], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject6.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }

        for (int i = 0; i < maxCacheFurries; ++i)
        {
            GameObject go = (GameObject)Instantiate(GameManager.instance.playingObjectPrefabs[6], Vector3.zero, Quaternion.identity);
            PlayingObject furrieObject = go.GetComponent<PlayingObject>();
            cacheObject7.Add(furrieObject);
            furrieObject.transform.parent = instance.transform;
            furrieObject.ObjectDisable();
        }


    }

    


    #region furrieObject
    /// <summary>
    /// Returns an enabled object of the prefab at PrefabIndex, placed at position. The pool is used
    /// as a stack: with 10 idle objects, last is 10, so the object at index 9 is enabled, moved and
    /// removed, leaving 9. Indexes outside 0 to 6 fall back to cacheObject1 for the pool.
    /// </summary>
    public PlayingObject SpawnFurrie(Vector3 position, int PrefabIndex)
    {
        List <PlayingObject> tempList ;
		switch (PrefabIndex) { 
		case 0:
				tempList = cacheObject1;
				break;
		case 1:
			tempList = cacheObject2;
			break;
			case 2:
				tempList = cacheObject3;
				break;
		case 3:
			tempList = cacheObject4;
			break;
			case 4:
				tempList = cacheObject5;
				break;
			case 5:
				tempList = cacheObject6;
				break;
			case 6:
				tempList = cacheObject7;
				break;
			default:
			tempList = cacheObject1;
                break;
		}

        if (tempList.Count > 0)
        {
            int last = tempList.Count;
            PlayingObject newTile = tempList[last - 1];
            tempList[last - 1].ObjectEnable();
            tempList[last - 1].transform.position = position;
            tempList.Remove(tempList[last - 1]);


            return newTile;
        }
        else
        {
            // When the pool is empty, a fresh instance is made at position with no parent; it
            // joins the pool later through DestroyFurrie if there is room.
            PlayingObject newTile = (PlayingObject)Instantiate(GameManager.instance.playingObjectPrefabs[PrefabIndex].GetComponent<PlayingObject>(), position, Quaternion.identity);
            newTile.ObjectEnable();
            return newTile;
        }
    }
    


	/// <summary>
	/// The object's own PrefabIndex picks the pool, so an object spawned from prefab 3 goes back to
	/// cacheObject4.
	/// </summary>
	public void DestroyFurrie(PlayingObject furrieObject)
	{
		List <PlayingObject> tempList ;
		switch (furrieObject.PrefabIndex) { 
		case 0:
			tempList = cacheObject1;
			break;
		case 1:
			tempList = cacheObject2;
			break;
		case 2:
			tempList = cacheObject3;
			break;
		case 3:
			tempList = cacheObject4;
			break;
		case 4:
			tempList = cacheObject5;
			break;
		case 5:
			tempList = cacheObject6;
			break;
		case 6:
			tempList = cacheObject7;
			break;
		default:
			tempList = cacheObject1;
			break;
		}

		// Pools never grow past maxCacheFurries: with the default 10, an eleventh returned object
		// is destroyed one second later instead of kept. This trims the extras made while a pool
		// was empty.
		if (tempList.Count >= maxCacheFurries)
        {
            Destroy(furrieObject.gameObject, 1.0f);
        }
        else
        {
			tempList.Add(furrieObject);
			furrieObject.ObjectDisable();
            furrieObject.transform.parent = transform;
        }
    }
    #endregion
    
	

	void Update () 
	{
	
	}
}
