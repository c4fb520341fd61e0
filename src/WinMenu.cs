/*
 * Shows the level-complete panel. SetWin places the gray backdrop, slides the panel in, and fills
 * the score, coins and level labels. After a 2 second delay, it starts a chain that lights the
 * earned stars one per second. Other scripts reach the panel through the static instance set in
 * Awake.
 */
using UnityEngine;

public class WinMenu : MonoBehaviour
{
    public static WinMenu instance;
    public GameObject WinMenuObject;
    public GameObject GrayBack;
    public GameObject[] Stars;
    public GameObject LevelLabel;
    public GameObject ScoreVarLabel;
    public GameObject CoinsVarLabel;

    /// <summary>
    /// Index of the next star slot to reveal. It is never reset, so the reveal runs once per
    /// component.
    /// </summary>
    private int starsToShow = 0;

    void Awake()
    {
        instance = this;
    }


    void Start()
    {

    }

    void Update()
    {

    }

    public void SetWin()
    {

        Vector3 GrayBackPos = new Vector3(0, 0, 5);

        Vector3 WinMenuPos = new Vector3(0, 0, 6);


        GrayBack.transform.position = GrayBackPos;

        // Ignores time scale, so the slide still plays if the game is paused.
        iTween.MoveTo(WinMenuObject, iTween.Hash("position", WinMenuPos,
               "time", 0.5,
                    "ignoretimescale", true,
                 "EaseType", "easeOutCubic"));






        ScoreVarLabel.GetComponent<tk2dTextMesh>().text = GameManager.instance.scoreString;

        CoinsVarLabel.GetComponent<tk2dTextMesh>().text = GameManager.instance.coinsString;


        LevelLabel.GetComponent<tk2dTextMesh>().text = Application.loadedLevelName;



        Invoke("ShowNaxtStar", 2);




    }


    void ShowNaxtStar()
    {
        // Reschedules itself each second while fewer than 3 slots have been processed. The call at
        // 3 does nothing, which ends the chain.
        if (starsToShow < 3)
        {
            Invoke("ShowNaxtStar", 1);

            // Lights slot i only when stars is at least i + 1. For example, stars 2 lights slots 0
            // and 1 and leaves slot 2 unchanged.
            if (GameRules.instance.stars >= starsToShow + 1)
            {
                Stars[starsToShow].GetComponent<tk2dSprite>().SetSprite("big_star_on");

                iTween.PunchScale(Stars[starsToShow],
                iTween.Hash("x", 0.2, "y", 0.2, "z", 0.2,
                "ignoretimescale", true,
                    "time", 0.5));

                Instantiate(GamePrefabs.instance.SmallStarParticles, Stars[starsToShow].transform.position, Quaternion.identity);

                SoundFxManager.instance.PlayCoin();


            }
            starsToShow++;
        }
    }




}
