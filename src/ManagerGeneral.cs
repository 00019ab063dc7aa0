using UnityEngine;

/// <summary>
/// The player's progress across days; Awake reads back what the game saved.
/// </summary>
public class ManagerGeneral : MonoBehaviour{
	public ManagerLevelup mLevelup;
	public Transform adBanner;
	public int day;
	public int gold;
	public int kill;
	public int headshot;
	public int goldCollectedToday;
	// This is the free version.
	public bool isPaidVersion;
	
	public static int dayRecord;
	public static int killRecord;
	
	void Awake(){
		day = PlayerPrefs.GetInt( "day", 0 ) + 1;
		gold = PlayerPrefs.GetInt( "gold", 0 );
		dayRecord = PlayerPrefs.GetInt( "dayRecord", 0 );
		killRecord = PlayerPrefs.GetInt( "killRecord", 0 );
	}
}
