/*
 * A goal counter that shows one piece type and its progress, with the icon sprite on child 0 and
 * the text label on child 1. SetColor picks the sprite and the matching PrefabIndex, and
 * SetToCollect fixes the target and redraws. AddCollected adds to the private count and redraws
 * through SetToCollect, which keeps the label and AllCollected in step with both numbers.
 * ForceToCollectOnly shows the bare target instead.
 */
using UnityEngine;

public class CollectItemScript : MonoBehaviour {

    private int Collected;
    private int ToCollect;

    public int PrefabIndex;

    public bool AllCollected;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetColor(FurrColor color)
    {
        // Each color maps to its own sprite and PrefabIndex; any color not listed falls back to
        // the white sprite and index 6, the same as White.
        switch (color)
        {
            case FurrColor.Blue:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_blue");
                PrefabIndex = 3;
                break;
            case FurrColor.Brick:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_brick");
                PrefabIndex = 7;
                break;
            case FurrColor.Green:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_green");
                PrefabIndex = 1;
                break;
            case FurrColor.Orange:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_orange");
                PrefabIndex = 2;
                break;
            case FurrColor.Red:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_red");
                PrefabIndex = 0;
                break;
            case FurrColor.Violet:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_violet");
                PrefabIndex = 4;
                break;
            case FurrColor.White:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_white");
                PrefabIndex = 6;
                break;
            case FurrColor.JellyBox:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("block_box");
                PrefabIndex = 10;
                break;
            case FurrColor.JellyIce:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("block_ice");
                PrefabIndex = 11;
                break;
            default:
                gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SetSprite("f_white");
                PrefabIndex = 6;
                break;

        }
    }

    public void SetToCollect(int collect)
    {
        ToCollect = collect;

        // With 3 collected and a target of 5, the label reads 3 / 5 in white; after
        // AddCollected(2) it reads 5 / 5 in green.
        transform.GetChild(1).GetComponent<tk2dTextMesh>().text = Collected.ToString() + " / " +  ToCollect.ToString();

        // A target of 0 counts as met at once, and counts above the target also stay green. This
        // method sets AllCollected but never clears it.
        if (Collected >= ToCollect)
        {
            transform.GetChild(1).GetComponent<tk2dTextMesh>().color = new Color(0.13f, 0.86f, 0.23f);
            AllCollected = true;
        }
        else
        {
            transform.GetChild(1).GetComponent<tk2dTextMesh>().color = Color.white;
        }

    }

    public void ForceToCollectOnly(int collect)
    {
        ToCollect = collect;

        // The label is moved to the counter's local origin and left-anchored, and its text is the
        // target alone, without a collected count.
        transform.GetChild(1).transform.localPosition = Vector3.zero;
        transform.GetChild(1).GetComponent<tk2dTextMesh>().anchor = TextAnchor.MiddleLeft;
        transform.GetChild(1).GetComponent<tk2dTextMesh>().text = ToCollect.ToString();
    }

    public void AddCollected(int added)
    {
        Collected += added;
        SetToCollect(ToCollect);
    }

}
