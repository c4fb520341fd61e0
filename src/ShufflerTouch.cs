/*
 * Handles touch on a shuffler piece. A press is ignored while a piece is being moved, the game is
 * paused, won or busy, the piece is tutorial-blocked or it has already exploded. Otherwise the
 * press enlarges the piece, plays a swipe sound and queues its removal from its column 0.2 seconds
 * later. Release restores scale and depth, clears selection and the shared moved-object state, and
 * marks the piece tapped. ObjectSelected pairs the piece with an earlier selection through the
 * item1 and item2 slots on GameOperations to request a swap.
 */
using UnityEngine;

public class ShufflerTouch : MonoBehaviour {


    PlayingObject playingObjectScript;

    public tk2dSpriteAnimator objectAnimator;


    bool longTochCheck;
    float touchTime;


    public bool tapped ;
    public bool exploded;

	// Use this for initialization
	void Start () {
    
        playingObjectScript = GetComponent<PlayingObject>();
      
	}


    /// <summary>
    /// Each guard returns before any state changes, so a blocked press leaves the piece untouched,
    /// and the exploded flag limits the explosion to one press.
    /// </summary>
    internal void OnMouseDown()
    {
        if (GameOperations.instance.ObjectMoved != null)
        {
            return;
        }

        if (PauseMenu.instance.Paused || GameRules.instance.Win)
        {
            return;
        }

        if (GameManager.instance.isBusy)
        {
            return;
        }
        if (playingObjectScript.TutorialBlocked)
        {
            return;
        }
        if (exploded)
        {
            return;
        }


        playingObjectScript.isTouched = true;
        playingObjectScript.transform.localScale = new Vector3(1.2f, 1.2f, transform.localScale.z);
        SoundFxManager.instance.PlaySwipe();
        // Invoke finds ShufflerDestroy by its name string, so renaming that method stops the
        // delayed removal without any compile error.
        Invoke("ShufflerDestroy", 0.2f);
        if (GameRules.instance.isTutorialOn)
        {
            TutorialScript.instance.Hide();
        }

        exploded = true;

    }

    public void ShufflerDestroy()
    {
        ColumnManager.instance.DestroyOne(playingObjectScript.ColumnIndex, playingObjectScript.indexInColumn);
    }
    // Update is called once per frame
    internal void Update () {
    }


    internal void ObjectSelected()
    {

        // Tapping a piece that is already selected deselects it and empties the first-selection
        // slot.
        if (playingObjectScript.isSelected)
        {
            playingObjectScript.UnSelectMe();
            GameOperations.instance.item1 = null;
        }
        else
        {
            // this is the first object selected
            if (GameOperations.instance.item1 == null)
            {
                GameOperations.instance.item1 = playingObjectScript;
                playingObjectScript.SelectMe();
            }
            else
            {
                // Pieces count as neighbours when they are closer than the grid gap plus a 0.2
                // tolerance. For example, with a gap of 1, a distance of 1.1 triggers a swap,
                // while 1.3 moves the selection to this piece.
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
    }


    void OnMouseUp()
    {
        // Only the first release after the explosion runs the reset below; any later release
        // returns at once.
        if (tapped && exploded)
        {
            return;
        }
        if (playingObjectScript.isSwiping == false)
        {
            GameOperations.instance.ObjectMoved = null;
            GameOperations.instance.TouchedMoved = false;
        }

        playingObjectScript.transform.localScale = new Vector3(1f, 1f, transform.localScale.z);
        if (playingObjectScript.TutorialSelected == false)
        {
            playingObjectScript.transform.localPosition = new Vector3(playingObjectScript.transform.localPosition.x, playingObjectScript.transform.localPosition.y, 0);
        }
        playingObjectScript.isTouched = false;
        playingObjectScript.UnSelectMe();

        if (playingObjectScript.isSwiping == false)
        {
            playingObjectScript.UpdateAnimation(false);
        }
        GameOperations.instance.item1 = null;
        tapped = true;
    }
}
