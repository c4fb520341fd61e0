/*
 * A singleton clipped-sprite band driven each frame by the state field. State 1 reveals it from
 * the left as timer grows, state 2 counts delay down and then calls sashEnd.StartMove on every
 * frame, and state 3 hides it from the left. StartMove only delegates to sashStart, and nothing
 * here changes state or resets timer.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;


public class Sash : MonoBehaviour
{
    public static Sash instance;
    public SashEnd sashEnd;
    public SashEnd sashStart;

    public int state = 0;
    public tk2dClippedSprite SashMain;
    public float timer = 0;
    public bool endMove;

    public float delay = 1;
    public float timeMove = 0.5f;

    // Use this for initialization
    void Awake()
    {
        // The first Sash to wake becomes instance; any later one destroys its own GameObject.
        if (instance == null)
        {

            instance = this;

        }
        else if (instance != null)
        {

            Destroy(gameObject);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        {
            if (state == 1)
            {
                timer += Time.deltaTime;
                SashMain.ClipRect = new Rect(0, 0, timer / timeMove, 1f);
            }
            if (state == 2)
            {
                delay -= Time.deltaTime;
                if (delay < 0)
                {
                    sashEnd.StartMove();
                }
            }
            if (state == 3)
            {
                timer += Time.deltaTime;
                SashMain.ClipRect = new Rect(timer / timeMove, 0, 1f, 1f);
            }
        }
    }

    public void StartMove()
    {
        sashStart.StartMove();
    }
}
