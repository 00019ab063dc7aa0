/*
 * Once OnActivate sets isShowing, draws the day's counts from ManagerGeneral through
 * TutorialPanel.Draw. Awake finds ManagerGameplay by name. A click hides the panel, ends the
 * session, raises the day and starts a new session, in that order.
 */
using UnityEngine;

/// <summary>
/// The day's summary; its button ends the session and starts the next day.
/// </summary>
public class SummaryPanel : MonoBehaviour{
	public ManagerGameplay mGameplay;
	public bool isShowing;
	GUIStyle styleNext;
	
	void Awake(){
		GameObject g = GameObject.Find( "ManagerGameplay" );
		mGameplay = g.GetComponent<ManagerGameplay>();
		
		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load( "ButtonNext" ) as Texture2D;
	}
	
	public void OnActivate(){
		isShowing = true;
	}
	
	public void OnGUI(){
		ManagerGeneral mGeneral = mGameplay.mGeneral;
		if( isShowing && TutorialPanel.Draw( "Day " + mGeneral.day + " survived\nKills: " + mGeneral.kill + "\nHeadshots: " + mGeneral.headshot + "\nGold collected: " + mGeneral.goldCollectedToday, styleNext, true ) ){
			isShowing = false;
			mGameplay.OnSessionEnd();
			// The day is raised between the two calls, so OnSessionEnd runs while day still holds
			// the finished day.
			mGeneral.day++;
			mGameplay.OnSessionStart();
		}
	}
}
