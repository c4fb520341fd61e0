// Stands in for 2D Toolkit (tk2d): sprites, clipped sprites, text meshes, its camera and sprite animator.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string CurrentSprite;
	public Color color = Color.white;

	public void SetSprite(string name)
	{
		CurrentSprite = name;
	}
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
	public TextAnchor anchor;
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance;
	public int nativeResolutionWidth = 960;

	void Awake()
	{
		Instance = this;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}
