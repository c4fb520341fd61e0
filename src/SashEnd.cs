using UnityEngine;

/// <summary>
/// One end of the win sash. The start end wipes the sash in (state 1, then 2 after timeMove); the
/// end end wipes it out (state 3) once, though Sash calls it every frame of state 2.
/// </summary>
public class SashEnd : MonoBehaviour
{
	bool moved;

	public void StartMove()
	{
		if (moved)
			return;
		moved = true;
		Sash.instance.timer = 0;
		if (Sash.instance.sashStart == this)
		{
			Sash.instance.state = 1;
			Invoke("MoveDone", Sash.instance.timeMove);
		}
		else
			Sash.instance.state = 3;
	}

	void MoveDone()
	{
		Sash.instance.state = 2;
	}
}
