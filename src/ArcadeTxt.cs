/*
 * Shows the session goal count only in academy mode, refreshing the label and restarting a zoom
 * animation whenever the count changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class ArcadeTxt : MonoBehaviour {
//-----------------
public Text txt;
public Animator _ani;
int _lastGoalNum;
//-----------------
void Start () {
if(GameSession.mode != GameMode.ACADEMY)
{
Destroy(this.gameObject);
return;
}
_lastGoalNum = GameSession.goalNum;
txt.text = GameSession.goalNum.ToString();

}
void Update () {


// Comparing with the cached count limits text and animation updates to frames where the count
// changed.
if (GameSession.goalNum != _lastGoalNum) {
txt.text = GameSession.goalNum.ToString();
if(_ani != null)
{
_ani.enabled = true;
// Normalized time 0 restarts the clip even if it is already playing.
_ani.Play("txtZoom",-1,0);

}

_lastGoalNum = GameSession.goalNum;
}



}
}
