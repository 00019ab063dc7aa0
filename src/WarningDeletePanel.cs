/*
 * Shows a confirmation panel that, when confirmed, wipes all saved PlayerPrefs and reloads the
 * gameplay scene. OnActivate slides the panel slightly left and fades it in; OnShow then makes it
 * visible and starts a short horizontal shake. Update recomputes the button rectangles from the
 * animated rect each frame. OnGUI draws the panel and two buttons. Cancel fades the panel out and
 * hides it after 0.3 s. Confirm deletes the data, shows the loading sign and loads the scene 0.4 s
 * later. Slide and fade progress come from the inherited animation state (isMoving, pCurrent,
 * currentColor).
 */
using UnityEngine;

public class WarningDeletePanel : AnimatedObject{
	public ManagerMain mMain;
	
	public Rect rect;
	public Rect rectOriginal;
	public Rect rectNext;
	public Rect rectCancel;
	
	public GUIStyle stylePanel;
	public GUIStyle styleNext;
	public GUIStyle styleCancel;
	public GUIStyle styleText;
	
	public bool isShowing;
	public bool isOrderPlaced;
	
	public bool isShaking;
	public float shakeLength;
	public float t0Shake;
	
	public AudioSource audioClick;
	
	public virtual void Awake(){
		isShowing = false;
		
		isOrderPlaced = false;
				
		// Awake needs a scene object named "ManagerMain" carrying a ManagerMain component; if Find
		// returns null, the GetComponent call throws.
		GameObject g = GameObject.Find( "ManagerMain" );
		mMain = g.GetComponent<ManagerMain>();
		
		shakeLength = 1f;
		
		//based on 1366x768
		
		rectOriginal = new Rect( Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.46f, Screen.height * 0.46f );
		// rect is the live copy that moves and shakes, while rectOriginal stays the rest position
		// used as the shake centre and the slide-back target.
		rect = rectOriginal;
		
		rectNext = new Rect( rect.x + rect.width * 0.15f, rect.y + rect.height * 0.74f, Screen.width * 0.28f, Screen.height * 0.09f );
		
		stylePanel = new GUIStyle();
		stylePanel.normal.background = Resources.Load( "WarningDeletePanel" ) as Texture2D;
		
		styleNext = new GUIStyle();
		styleNext.normal.background = Resources.Load( "ButtonConfirm" ) as Texture2D;
		// The pressed state shows the same texture passed through ManagerLevelup.DarkenImage with
		// factor 0.8.
		styleNext.active.background = ManagerLevelup.DarkenImage( styleNext.normal.background, 0.8f );
		
		styleCancel = new GUIStyle();
		styleCancel.normal.background = Resources.Load( "ButtonCancel" ) as Texture2D;
		styleCancel.active.background = ManagerLevelup.DarkenImage( styleCancel.normal.background, 0.8f );
		
		styleText = new GUIStyle();
		// The font scales with screen width against a 1366 baseline; at 1920 wide, 48*1920/1366 ≈
		// 67.5, which is truncated to 67.
		styleText.fontSize = (int)( 48 * Screen.width / 1366f );
		styleText.normal.textColor = new Color( 0.8509804f, 0.7529412f, 0.6f );
		styleText.alignment = TextAnchor.MiddleLeft;
	}
	
	public override void Start(){
		base.Start();
	}
	
	public override void Update(){
		base.Update();
		
		// While a slide runs, only x follows the animated point, so y keeps its rest value.
		if( isMoving ){
			rect.x = pCurrent.x;
		}
		
		// Both buttons are rebuilt every frame so they track the panel during slide and shake:
		// confirm at 71% of its width, cancel at 2%, both at 74% of its height.
		rectNext = new Rect( rect.x + rect.width * 0.71f, rect.y + rect.height * 0.74f, Screen.width * 0.12f, Screen.height * 0.1f );
		rectCancel = new Rect( rect.x + rect.width * 0.02f, rect.y + rect.height * 0.74f, Screen.width * 0.12f, Screen.height * 0.1f );
		
		if( !isMoving ){
			isOrderPlaced = false;
		}
		
		// The shake only starts once the slide has ended; x swings ±8 px around rectOriginal.x,
		// with a period of about 0.126 s (2π/50), until shakeLength seconds after t0Shake.
		if( !isMoving && isShaking ){
			rect.x = 8f * Mathf.Sin( Time.time * 50f ) + rectOriginal.x;
		
			if( Time.time - t0Shake > shakeLength ){
				isShaking = false;
			}
		}
		
		// The text keeps its RGB and copies only the alpha of the fade.
		if( isColorChanging ){
			styleText.normal.textColor = new Color( styleText.normal.textColor.r, styleText.normal.textColor.g, styleText.normal.textColor.b, currentColor.a );
		}
	}
	
	public void OnGUI(){
		// With layout disabled, OnGUI skips the layout pass; every control here uses an absolute
		// Rect.
		useGUILayout = false;
		
		if( isShowing ){
			GUI.depth = 1;
			// The animated colour tints every control below, so buttons fade together with the
			// panel.
			GUI.backgroundColor = currentColor;
			
			GUI.Label( rect, string.Empty, stylePanel );
			
			if( GUI.Button( rectCancel, string.Empty, styleCancel ) ){
				audioClick.Play();
				OnDeactivate();
			}
			
			if( GUI.Button( rectNext, string.Empty, styleNext ) ){
				// The scene load is delayed 0.4 s, leaving time for the click sound and the 0.3 s
				// fade-out that OnDeactivate starts.
				PlayerPrefs.DeleteAll();
				Invoke ("LoadScene", 0.4f);
				mMain.loadingSign.GetComponent<Loading>().OnActivate();
				audioClick.Play();
				OnDeactivate();
			}
		}
	}
	
	public void LoadScene(){
		Application.LoadLevel( "SceneGameplay" );
	}
	
	public void OnActivate(){
		// Slides over 0.3 s from the rest x to 2% of screen width left of it, while alpha fades
		// from 0 to 1.
		StartMoving( new Vector2( rectOriginal.x, rectOriginal.y ), new Vector2( rectOriginal.x - Screen.width * 0.02f, rectOriginal.y ), 0.3f, true );
		StartColorChange( new Color( 1f, 1f, 1f, 0f ), new Color( 1f, 1f, 1f, 1f ), 0.3f );
		// isShowing becomes true only through OnShow, which also records t0Shake for the shake.
		Invoke( "OnShow", 0.01f );
		
		isOrderPlaced = true;
	}
	
	public void OnDeactivate(){
		// OnHide runs after the same 0.3 s as the slide and fade, so the panel stays drawn until
		// it is transparent.
		Invoke( "OnHide", 0.3f );
		// Starts from the current rect, so a deactivation during a shake still returns to rest.
		StartMoving( new Vector2( rect.x, rect.y ), new Vector2( rectOriginal.x, rectOriginal.y ), 0.3f, false );
		StartColorChange( new Color( 1f, 1f, 1f, 1f ), new Color( 1f, 1f, 1f, 0f ), 0.3f );
		
		t0Anim = Time.time;
		isOrderPlaced = true;
	}
	
	public void OnDeactivateDelayed( float delay ){
		Invoke( "OnDeactivate", delay );
		isOrderPlaced = true;
	}
	
	/// <summary>
	/// Schedules OnActivate by name after delay seconds.
	/// </summary>
	public void OnAactivateDelayed( float delay ){
		Invoke( "OnActivate", delay );
		isOrderPlaced = true;
	}

	
	public void OnShow(){
		isShowing = true;
		
		isShaking = true;
		t0Shake = Time.time;
	}
	
	public void OnHide(){
		isShowing = false;
	}
	
}
