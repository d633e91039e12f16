/*
 * Turns the player's offer-wall points into game coins. StartSpend starts a phase machine that
 * Update drives with one manager call per frame: first it reads the balance, then it spends all of
 * it, and OnSpendPoints adds the spent amount as coins. A NOT_PREVIOUS_COMPLETE answer is retried
 * on the next frame. Other errors, a zero balance or a failed answer return the phase to NO, and
 * the component disables itself while idle.
 */
using UnityEngine;

public class TapjoyDM3D : MonoBehaviour
{
  private static TapjoyDM3D _this;
  private static TAPJOY_PHASE _phase = TAPJOY_PHASE.NO;
  private static int _points;

  public static void StartSpend()
  {
    if (_this == null) {
      GameObject go = new GameObject("TapjoyDM3D");
      DontDestroyOnLoad(go);
      _this = go.AddComponent<TapjoyDM3D>();
      _phase = TAPJOY_PHASE.NO;
    }
    // A call made while a run is still in progress is ignored.
    if (_phase != TAPJOY_PHASE.NO) {
      return;
    }
    _phase = TAPJOY_PHASE.START_GET_POINTS;
    _this.enabled = true;
  }

  public void Update()
  {
    TAPJOY_ERROR error;
    if (_phase == TAPJOY_PHASE.START_GET_POINTS) {
      error = TapjoyManager.GetTapPoints(OnGetPoints);
      if (error == TAPJOY_ERROR.OK) {
        _phase = TAPJOY_PHASE.GET_POINTS;
      } else if (error != TAPJOY_ERROR.NOT_PREVIOUS_COMPLETE) {
        _phase = TAPJOY_PHASE.NO;
      }
    } else if (_phase == TAPJOY_PHASE.START_SPEND_POINTS) {
      error = TapjoyManager.SpendTapPoints(_points, OnSpendPoints);
      if (error == TAPJOY_ERROR.OK) {
        _phase = TAPJOY_PHASE.SPEND_POINTS;
      } else if (error != TAPJOY_ERROR.NOT_PREVIOUS_COMPLETE) {
        _phase = TAPJOY_PHASE.NO;
      }
    }
    enabled = _phase != TAPJOY_PHASE.NO;
  }

  private static void OnGetPoints(bool result, int value)
  {
    if (result && value > 0) {
      _points = value;
      _phase = TAPJOY_PHASE.START_SPEND_POINTS;
    } else {
      _phase = TAPJOY_PHASE.NO;
    }
  }

  private static void OnSpendPoints(bool result, int value)
  {
    if (result) {
      DM3D_Purchase.AddCoins(_points);
    }
    _phase = TAPJOY_PHASE.NO;
  }
}
