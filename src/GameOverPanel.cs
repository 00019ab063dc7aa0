using UnityEngine;

/// <summary>
/// Shown when a zombie gets past the barrier; its button reloads the scene for a new try.
/// </summary>
public class GameOverPanel : MonoBehaviour{
	public ManagerGameplay mGameplay;
	public bool isShowing;
	GUIStyle styleNext;
	
	public void Awake(){
		GameObject g = GameObject.Find( "ManagerGameplay" );
		mGameplay = g.GetComponent<ManagerGameplay>();
		
		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load( "ButtonNext" ) as Texture2D;
	}
	
	public void OnAactivateDelayed( float delay ){
		Invoke( "OnActivate", delay );
	}
	
	public void OnActivate(){
		isShowing = true;
	}
	
	public void OnGUI(){
		if( isShowing && TutorialPanel.Draw( Message(), styleNext, true ) ){
			Application.LoadLevel( "SceneGameplay" );
		}
	}
	
	public virtual string Message(){
		return "Game Over\nThe zombies broke through on day " + mGameplay.mGeneral.day;
	}
}
