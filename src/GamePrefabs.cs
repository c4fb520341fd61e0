/*
 * Holds particle effects and prefabs set in the inspector behind a static instance that Awake
 * fills, so other scripts reach them through GamePrefabs.instance.
 */
using UnityEngine;

/// <summary>
/// The prefabs the level scripts instantiate; its Awake must run before GameRules' Awake.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
	public static GamePrefabs instance;

	public ParticleEffect pointsParticle;
	public ParticleEffect endParticle;
	public ParticleEffect basicExplosionParticle;
	public ParticleEffect fiestaExplosionParticle;
	public ParticleEffect strongerExplosionParticle;
	public ParticleEffect strongerTextExplosionParticle;
	public ParticleEffect coinPointsParticle;
	public ParticleEffect coinExplosionParticle;
	public ParticleEffect coinEndParticle;
	public ParticleEffect SpecialExplosionParticle;

	public GameObject fiestaParticle;
	public GameObject bombExplosionParticlePrefab;
	public GameObject comboParticle2;
	public GameObject cruncherParticle;
	public GameObject SmallStarParticles;
	/// <summary>
	/// Typed as the component, so instantiating it returns the copy's CruncherBar script.
	/// </summary>
	public CruncherBar cruncherPrefab;

	void Awake()
	{
		instance = this;
	}
}
