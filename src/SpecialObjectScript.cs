using UnityEngine;

/// <summary>
/// A ninja's line: AssignBurst flags its whole column (vertical) or row (horizontal) to burst as special.
/// </summary>
public class SpecialObjectScript : MonoBehaviour
{
	bool assigned;

	public void AssignBurst()
	{
		if (assigned)
			return;
		assigned = true;
		SoundFxManager.instance.PlayNinja();
		PlayingObject me = GetComponent<PlayingObject>();
		foreach (ColumnScript column in ColumnManager.instance.gameColumns)
		{
			for (int row = 0; row < column.playingObjectsScript.Length; row++)
			{
				PlayingObject po = column.playingObjectsScript[row];
				bool inLine = me.specialType == SpecialType.VerticalNinja ? column == me.myColumnScript : row == me.indexInColumn;
				if (po != null && inLine)
				{
					po.brust = true;
					po.explodeAsSpecial = true;
				}
			}
		}
	}
}
