using UnityEngine;

/// <summary>
/// A short rising message, with an icon or without, that destroys itself when its move ends.
/// </summary>
public class Label : AnimatedObject{
	public GUIStyle styleMsg;
	public string msg;
	public Texture2D icon;
	public int width;
	public int height;
	
	public void Initialize( string msg, int width, int height ){
		Initialize( msg, null, width, height );
	}
	
	public void Initialize( string msg, Texture2D icon, int width, int height ){
		this.msg = msg;
		this.icon = icon;
		this.width = width;
		this.height = height;
		styleMsg = new GUIStyle();
		styleMsg.normal.textColor = Color.white;
	}
	
	public override void Update(){
		base.Update();
		
		if( !isMoving ){
			Destroy( gameObject );
		}
	}
	
	public void OnGUI(){
		GUI.color = currentColor;
		Rect rect = new Rect( pCurrent.x, pCurrent.y, width, height );
		if( icon != null ){
			GUI.DrawTexture( rect, icon );
		}
		GUI.Label( rect, msg, styleMsg );
	}
}
