/*
 * Keeps one pool of ParticleEffect instances for each ParticlesType, built from the matching
 * prefab in GamePrefabs.instance. Start fills every pool with maxAllCacheParticles stopped copies
 * parented under this manager. PlayParticle pops an effect of the requested type, or instantiates
 * one when that pool is empty, then plays it at a position and clears its cached flag. Each
 * ParticleEffect calls DestroyInCache from its own LateUpdate once its system is no longer alive,
 * and that call pushes it back or destroys it when the pool is full. The cached flag keeps an
 * effect from being returned more than once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PerticlesPoolingManager : MonoBehaviour {

    /// <summary>
    /// Set by the first manager whose Start runs. ParticleEffect reaches DestroyInCache through it,
    /// so it must be set before any played effect finishes.
    /// </summary>
    internal static PerticlesPoolingManager instance = null;

    /// <summary>
    /// Ten idle pools, one per ParticlesType. The three switches and the fill blocks in Start must
    /// all pair the same type with the same pool and prefab.
    /// </summary>
    public List<ParticleEffect> pointsPartcile = null, endPartcile = null, basicExplosionPartcile = null, fiestaExplosionParticle = null,
        strongerExplosionParticle = null, strongerTextExplosionParticle = null, coinPointsParticle = null, coinExplosionParticle = null, coinEndParticle = null, SpecialExplosionParticle = null;
    /// <summary>
    /// Used both as the number of copies made per pool in Start and as the cap DestroyInCache keeps
    /// each pool at; with the default 10, Start creates 100 effects.
    /// </summary>
    public int maxAllCacheParticles = 10;

    void Start()
    {
        if (instance == null)
            instance = this;
        else if (instance != null)
        {
            Destroy(gameObject);
        }

        // Each block below repeats the same steps for one pool and its GamePrefabs prefab. The
        // lists are replaced with fresh ones, so any earlier contents are dropped.
        pointsPartcile = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.pointsParticle, Vector3.zero, Quaternion.identity);
            pointsPartcile.Add(newTile);
            newTile.transform.parent = instance.transform;
            // Stopping leaves cached as the prefab set it. With cached true, LateUpdate leaves
            // these idle copies alone, even though a stopped system is not alive.
            newTile.Stop();
        }
        
        endPartcile = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.endParticle, Vector3.zero, Quaternion.identity);
            endPartcile.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
        
        basicExplosionPartcile = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.basicExplosionParticle, Vector3.zero, Quaternion.identity);
            basicExplosionPartcile.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
        
        fiestaExplosionParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.fiestaExplosionParticle, Vector3.zero, Quaternion.identity);
            fiestaExplosionParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
        
        strongerExplosionParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.strongerExplosionParticle, Vector3.zero, Quaternion.identity);
            strongerExplosionParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
        
        strongerTextExplosionParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.strongerTextExplosionParticle, Vector3.zero, Quaternion.identity);
            strongerTextExplosionParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
        
        coinPointsParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.coinPointsParticle, Vector3.zero, Quaternion.identity);
            coinPointsParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
        
        coinExplosionParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.coinExplosionParticle, Vector3.zero, Quaternion.identity);
            coinExplosionParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }

        coinEndParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.coinEndParticle, Vector3.zero, Quaternion.identity);
            coinEndParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }


        SpecialExplosionParticle = new List<ParticleEffect>();
        for (int i = 0; i < maxAllCacheParticles; ++i)
        {
            ParticleEffect newTile = (ParticleEffect)Instantiate(GamePrefabs.instance.SpecialExplosionParticle, Vector3.zero, Quaternion.identity);
            SpecialExplosionParticle.Add(newTile);
            newTile.transform.parent = instance.transform;
            newTile.Stop();
        }
    }

    #region Play
    /// <summary>
    /// Plays an effect of particleType at position and returns it. Types outside the listed cases
    /// fall back to the points pool and prefab. The pool is used as a stack: with 10 idle effects,
    /// the one at index 9 is taken, leaving 9.
    /// </summary>
    public ParticleEffect PlayParticle(ParticlesType particleType, Vector3 position)
    {
        List<ParticleEffect> tempList;
        switch (particleType)
        {
            case ParticlesType.Points:
                tempList = pointsPartcile;
                break;
            case ParticlesType.EndParticlesPuff:
                tempList = endPartcile;
                break;
            case ParticlesType.BasicExplosion:
                tempList = basicExplosionPartcile;
                break;
            case ParticlesType.FiestaExplosion:
                tempList = fiestaExplosionParticle;
                break;
            case ParticlesType.StrongerExplosion:
                tempList = strongerExplosionParticle;
                break;
            case ParticlesType.StrongerTextExplosion:
                tempList = strongerTextExplosionParticle;
                break;
            case ParticlesType.CoinPoints:
                tempList = coinPointsParticle;
                break;
            case ParticlesType.CoinExplosion:
                tempList = coinExplosionParticle;
                break;
            case ParticlesType.CoinEnd:
                tempList = coinEndParticle;
                break;
            case ParticlesType.SpecialExplosion:
                tempList = SpecialExplosionParticle;
                break;

            default:
                tempList = pointsPartcile;
                break;
        }

        if (tempList.Count > 0)
        {
            int last = tempList.Count;
            ParticleEffect newTile = tempList[last - 1];
            tempList[last - 1].Play();
            // Clearing cached lets this effect's LateUpdate return it to the pool once its system
            // is no longer alive.
            tempList[last - 1].cached = false;
            tempList[last - 1].transform.position = position;
            tempList.Remove(tempList[last - 1]);


            return newTile;
        }
        else
        {
            // When the pool is empty, the same type-to-prefab pairing used in Start picks the
            // prefab. The new effect is created at position with no parent, and joins the pool
            // only when it finishes and there is room.
            ParticleEffect prefab;
            switch (particleType)
            {
                case ParticlesType.Points:
                    prefab = GamePrefabs.instance.pointsParticle;
                    break;
                case ParticlesType.EndParticlesPuff:
                    prefab = GamePrefabs.instance.endParticle;
                    break;
                case ParticlesType.BasicExplosion:
                    prefab = GamePrefabs.instance.basicExplosionParticle;
                    break;
                case ParticlesType.FiestaExplosion:
                    prefab = GamePrefabs.instance.fiestaExplosionParticle;
                    break;
                case ParticlesType.StrongerExplosion:
                    prefab = GamePrefabs.instance.strongerExplosionParticle;
                    break;
                case ParticlesType.StrongerTextExplosion:
                    prefab = GamePrefabs.instance.strongerTextExplosionParticle;
                    break;
                case ParticlesType.CoinPoints:
                    prefab = GamePrefabs.instance.coinPointsParticle;
                    break;
                case ParticlesType.CoinExplosion:
                    prefab = GamePrefabs.instance.coinExplosionParticle;
                    break;
                case ParticlesType.CoinEnd:
                    prefab = GamePrefabs.instance.coinEndParticle;
                    break;
                case ParticlesType.SpecialExplosion:
                    prefab = GamePrefabs.instance.SpecialExplosionParticle;
                    break;

                default:
                    prefab = GamePrefabs.instance.pointsParticle;
                    break;
            }
            
            ParticleEffect newTile = (ParticleEffect)Instantiate(prefab, position, Quaternion.identity);
            newTile.Play();
            // Cleared here too, so this extra instance is also handed to DestroyInCache once it
            // stops being alive.
            newTile.cached = false;
            return newTile;
        }
    }
    #endregion
 

    #region Destroy
    /// <summary>
    /// Called by a ParticleEffect from its LateUpdate once its system is no longer alive. The
    /// effect's own particleType picks the pool, so it returns to the list it would be taken from.
    /// </summary>
    public void DestroyInCache(ParticleEffect particleObject)
    {
        List<ParticleEffect> tempList;
        switch (particleObject.particleType)
        {
            case ParticlesType.Points:
                tempList = pointsPartcile;
                break;
            case ParticlesType.EndParticlesPuff:
                tempList = endPartcile;
                break;
            case ParticlesType.BasicExplosion:
                tempList = basicExplosionPartcile;
                break;
            case ParticlesType.FiestaExplosion:
                tempList = fiestaExplosionParticle;
                break;
            case ParticlesType.StrongerExplosion:
                tempList = strongerExplosionParticle;
                break;
            case ParticlesType.StrongerTextExplosion:
                tempList = strongerTextExplosionParticle;
                break;
            case ParticlesType.CoinPoints:
                tempList = coinPointsParticle;
                break;
            case ParticlesType.CoinExplosion:
                tempList = coinExplosionParticle;
                break;
            case ParticlesType.CoinEnd:
                tempList = coinEndParticle;
                break;
            case ParticlesType.SpecialExplosion:
                tempList = SpecialExplosionParticle;
                break;

            default:
                tempList = pointsPartcile;
                break;
        }

        // Pools never grow past maxAllCacheParticles: with the default 10, an effect returned to a
        // full pool is destroyed one second later. cached is set first so that LateUpdate does not
        // call this method again on each frame of that second.
        if (tempList.Count >= maxAllCacheParticles)
        {
            particleObject.cached = true;
            Destroy(particleObject.gameObject, 1.0f);
        }
        else
        {
            // Kept for reuse. cached blocks further returns until PlayParticle clears it again,
            // and the effect is reparented under the manager. It keeps its last position and is
            // not stopped, since its system has already finished.
            tempList.Add(particleObject);
            particleObject.cached = true;
            particleObject.transform.parent = transform;
        }
    }
    #endregion

    void Update()
    {

    }
}
