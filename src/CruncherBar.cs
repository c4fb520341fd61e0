using UnityEngine;

/// <summary>
/// The cruncher in the top bar: a shuffler's tap enables it, and once the board rests it shuffles the board.
/// </summary>
public class CruncherBar : MonoBehaviour
{
	public static CruncherBar instance;
	public bool cruncherMode;

	void Awake()
	{
		instance = this;
	}

	public void EnableCruncherMode()
	{
		cruncherMode = true;
		SoundFxManager.instance.PlayCuncher();
		iTween.PunchScale(gameObject, iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2, "time", 0.5));
	}

	/// <summary>
	/// Called when the board rests: shuffles it if the cruncher is enabled.
	/// </summary>
	public bool Crunch()
	{
		if (!cruncherMode)
			return false;
		cruncherMode = false;
		ColumnManager.instance.RandomiseLevel();
		return true;
	}
}
