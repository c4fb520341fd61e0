/*
 * A bomb piece that explodes when pressed instead of being swapped. OnMouseDown acts only when no
 * piece is being dragged, play is not paused, won or busy, and the tutorial does not block this
 * piece. It then enlarges the piece, plays the bomb sound and schedules BomberDestroy, which
 * passes the piece's column and in-column index to ColumnManager. OnMouseUp restores scale and
 * depth and clears the shared GameOperations selection, and ObjectSelected runs the
 * pick-two-then-swap logic.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

public class BomberTouch : MonoBehaviour
{

    private PlayingObject playingObjectScript;
    public tk2dSpriteAnimator objectAnimator;

    private bool longTochCheck;
    private float touchTime;

    public bool tapped;
    /// <summary>
    /// Set on the first accepted press, so every later press returns early and the piece explodes
    /// at most once.
    /// </summary>
    public bool exploded;


    // Use this for initialization
    internal void Start()
    {

        playingObjectScript = GetComponent<PlayingObject>();

    }

    internal void OnMouseDown()
    {
        if (GameOperations.instance.ObjectMoved != null) return;

        if (PauseMenu.instance.Paused || GameRules.instance.Win) return;

        if (GameManager.instance.isBusy)
            return;

		if(playingObjectScript.TutorialBlocked)
			return;

        if (exploded) return;

        playingObjectScript.isTouched = true;

        playingObjectScript.transform.localScale = new Vector3(1.2f, 1.2f, transform.localScale.z);

        // The delay scales with GameControl.GameSpeed: at a speed of 1 the explosion comes 0.6 s
        // after the press, and at 0.5 it comes after 0.3 s.
        Invoke("BomberDestroy", 0.6f * GameControl.instance.GameSpeed);

        SoundFxManager.instance.PlayBomb();

        if (GameRules.instance.isTutorialOn)
            TutorialScript.instance.Hide();
        exploded = true;
    }

    public void BomberDestroy()
    {
        ColumnManager.instance.BombExplosion(playingObjectScript.ColumnIndex, playingObjectScript.indexInColumn);
    }

    internal void Update()
    {
    }

    // helper methods for swaping

    internal void ObjectSelected()
    {

        if (playingObjectScript.isSelected)
        {
            playingObjectScript.UnSelectMe();
            GameOperations.instance.item1 = null;
            return;
        }

        if (GameOperations.instance.item1 == null)
        {
            GameOperations.instance.item1 = playingObjectScript;
            playingObjectScript.SelectMe();
        }
        else
        {

            // Pieces count as neighbours when closer than the grid gap plus 0.2. With a gap of 1,
            // a side neighbour at distance 1 is swapped, while a diagonal one at about 1.41
            // instead becomes the new first selection.
            if (Vector2.Distance(GameOperations.instance.item1.transform.position, transform.position) < GameManager.instance.gapBetweenObjects + 0.2f)
            {
                GameOperations.instance.item2 = playingObjectScript;
                playingObjectScript.SelectMe();
                SwapTwoObject.instance.SwapTwoItems(GameOperations.instance.item1, GameOperations.instance.item2);
           }
            else
            {
                GameOperations.instance.item1.UnSelectMe();
                GameOperations.instance.item1 = null;
                GameOperations.instance.item1 = playingObjectScript;
                playingObjectScript.SelectMe();
            }

        }
        playingObjectScript.UpdateAnimation(false);
    }


    void OnMouseUp()
    {
        // The release that follows the exploding press still runs, because tapped is only set at
        // the end of this method; later releases return here.
        if (tapped && exploded)
            return;

        if (!playingObjectScript.isSwiping)
        {
            GameOperations.instance.ObjectMoved = null;
            GameOperations.instance.TouchedMoved = false;
        }

        playingObjectScript.transform.localScale = new Vector3(1, 1, transform.localScale.z);

        if (!playingObjectScript.TutorialSelected)
        {
            playingObjectScript.transform.localPosition = new Vector3(playingObjectScript.transform.localPosition.x, playingObjectScript.transform.localPosition.y, 0f);
        }

        playingObjectScript.isTouched = false;
        playingObjectScript.UnSelectMe();
        if (!playingObjectScript.isSwiping)
        {
            playingObjectScript.UpdateAnimation(false);
        }
        GameOperations.instance.item1 = null;

        tapped = true;

    }


}
