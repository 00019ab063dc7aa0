using UnityEngine;

/// <summary>
/// Shows the tutorial step's message and, while isShowingButton, the button that loads the next step.
/// </summary>
public class TutorialPanel : MonoBehaviour{
	public ManagerGameplay mGameplay;
	public string msg;
	public bool isShowing;
	public bool isShowingButton;
	public GUIStyle styleNext;
	
	static GUIStyle styleText = new GUIStyle { fontSize = (int)( 40 * Screen.width / 1366f ), wordWrap = true, normal = { textColor = new Color( 0.8509804f, 0.7529412f, 0.6f ) } };
	
	void Awake(){
		isShowingButton = true;
		
		GameObject g = GameObject.Find( "ManagerGameplay" );
		mGameplay = g.GetComponent<ManagerGameplay>();
		
		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load( "ButtonNext" ) as Texture2D;
	}
	
	public void OnGUI(){
		if( isShowing && Draw( msg, styleNext, isShowingButton ) ){
			mGameplay.LoadNextTut();
		}
	}
	
	/// <summary>
	/// Draws a panel's message over the middle of the screen and, when asked, its button below it;
	/// true when the button is clicked. The summary and game-over panels are drawn the same way.
	/// </summary>
	public static bool Draw( string msg, GUIStyle styleNext, bool isShowingButton ){
		GUI.depth = 1;
		GUI.Label( new Rect( Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.5f, Screen.height * 0.3f ), msg, styleText );
		return isShowingButton && GUI.Button( new Rect( Screen.width * 0.44f, Screen.height * 0.42f, Screen.width * 0.12f, Screen.height * 0.1f ), string.Empty, styleNext );
	}
	
	public void OnActivate(){
		isShowing = true;
	}
	
	public void OnDeactivate(){
		isShowing = false;
	}
	
	public void OnAactivateDelayed( float delay ){
		Invoke( "OnActivate", delay );
	}
}
