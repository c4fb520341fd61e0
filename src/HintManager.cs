/*
 * Shows up to two pulsing hint markers at world positions. ShowHint fills the first marker, then
 * moves the second for every later call. Update pulses both markers while hints are enabled
 * outside the tutorial, and HideHint resets them.
 */
using UnityEngine;

public class HintManager : MonoBehaviour {
  public static HintManager instance;
  public bool HintEnabled;
  public tk2dSprite hintIndicator1;
  public tk2dSprite hintIndicator2;
  public bool hint1Taken;
  public bool hint2Taken;
  public float alpha;
  bool alphaReversedDirection;

  void Awake() {
    instance = this;
  }

  void Start() {
    hintIndicator1.renderer.enabled = false;
    hintIndicator2.renderer.enabled = false;
    hint1Taken = false;
    hint2Taken = false;
    alpha = 0f;
    alphaReversedDirection = false;
  }

  void Update() {
    if (!HintEnabled)
      return;

    if (GameRules.instance.isTutorial)
      return;

    // Alpha changes by Time.deltaTime, so one fade takes about a second. It can pass 0 or 1 by one
    // frame's delta before it turns.
    if (alpha >= 1f)
      alphaReversedDirection = true;

    if (alpha <= 0f)
      alphaReversedDirection = false;

    if (alphaReversedDirection)
      alpha -= Time.deltaTime;
    else
      alpha += Time.deltaTime;

    hintIndicator1.color = new Color(1, 1, 1, alpha);
    hintIndicator2.color = new Color(1, 1, 1, alpha);

    // Scale follows alpha from 0.8 to 1.0, so alpha 0.5 gives 0.9.
    hintIndicator1.transform.localScale = new Vector3(0.8f + alpha * 0.2f, 0.8f + alpha * 0.2f, 1);
    hintIndicator2.transform.localScale = new Vector3(0.8f + alpha * 0.2f, 0.8f + alpha * 0.2f, 1);
  }

  public void ShowHint(Vector3 position) {
    hintIndicator1.transform.localScale = new Vector3(1, 1, 1);
    hintIndicator2.transform.localScale = new Vector3(1, 1, 1);

    // Alpha is not reset here, so a new marker joins the pulse where it already is.
    HintEnabled = true;

    if (!hint1Taken) {
      hintIndicator1.renderer.enabled = true;
      hint1Taken = true;

      hintIndicator1.transform.position = position;
    }
    else {
      hintIndicator2.renderer.enabled = true;
      hint2Taken = true;
      
      hintIndicator2.transform.position = position;
    }
  }

  public void HideHint() {
    HintEnabled = false;
    hintIndicator1.renderer.enabled = false;
    hintIndicator2.renderer.enabled = false;
    // Clearing both flags makes the next ShowHint use the first marker again.
    hint1Taken = false;
    hint2Taken = false;
  }
}
