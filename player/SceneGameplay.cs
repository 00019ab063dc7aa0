/*
 * Builds every object of the gameplay scene in code and fills the fields the game's scripts read
 * as soon as the objects those fields point to exist. Each object is a GameObject named by Make,
 * and Add puts its components on it. A step that reads an earlier result comes after that result,
 * as noted where it happens. Templates go through Prefab, which hands them to PlayerLoop.Prefab
 * and returns the same transform.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene SceneGameplay, built in code: the part that the engine's scene file plays. Every object
/// that the game's scripts reference is made here and set in their inspector fields; prefabs are kept
/// out of the scene.
/// </summary>
public static class SceneGameplay{
	public static void Build(){
		Transform mainCamera = Make( "Main Camera" );
		mainCamera.position = new Vector3( 0f, 0f, -10f );
		Add<Camera>( mainCamera );
		
		// This is made before any object whose Awake finds it by the name ManagerGameplay. If no
		// such object existed, Find would give null and the GetComponent call after it would
		// throw.
		ManagerGameplay mGameplay = Add<ManagerGameplay>( Make( "ManagerGameplay" ) );
		
		ManagerMain mMain = Add<ManagerMain>( Make( "ManagerMain" ) );
		mMain.loadingSign = Sprite( "LoadingSign" );
		// The sign starts hidden, and Loading.OnActivate enables its renderer again.
		mMain.loadingSign.GetComponent<SpriteRenderer>().enabled = false;
		Add<Loading>( mMain.loadingSign );
		
		Transform general = Make( "ManagerGeneral" );
		ManagerGeneral mGeneral = Add<ManagerGeneral>( general );
		// ManagerGeneral and its helpers share one GameObject, so each Add puts another component
		// on general.
		mGeneral.mLevelup = Add<ManagerLevelup>( general );
		mGeneral.mLevelup.startGP = Add<StartGameplay>( general );
		mGeneral.mLevelup.audioBG = Add<AudioSource>( general );
		// labelPref is made as a separate object carrying a Label and is kept only as a template.
		mGeneral.mLevelup.labelPref = Prefab( Add<Label>( Make( "labelPref" ) ).transform );
		mGeneral.adBanner = Sprite( "AdBanner" );
		mGameplay.mGeneral = mGeneral;
		
		WarningDeletePanel warningDelete = Add<WarningDeletePanel>( Make( "WarningDeletePanel" ) );
		warningDelete.audioClick = Add<AudioSource>( warningDelete.transform );
		mGameplay.tutPanel = Add<TutorialPanel>( Make( "TutorialPanel" ) );
		mGameplay.summary = Add<SummaryPanel>( Make( "SummaryPanel" ) );
		mGameplay.GMPanel = Add<GameOverPanel>( Make( "GameOverPanel" ) );
		mGameplay.GOSPanel = Add<GameOverSharePanel>( Make( "GameOverSharePanel" ) );
		mGameplay.messagePanel = Add<MessagePanel>( Make( "MessagePanel" ) );
		
		mGameplay.inputGP = Add<InputGameplay>( Make( "InputGameplay" ) );
		mGameplay.inputGP.buttonFire = Add<ButtonFire>( Make( "ButtonFire", mGameplay.inputGP.transform ) );
		
		BunkerMe bunkerMe = Add<BunkerMe>( Make( "BunkerMe" ) );
		bunkerMe.intervalGrenade = 3f;
		bunkerMe.gun = Make( "Gun", bunkerMe.transform );
		Add<Gun>( bunkerMe.gun );
		bunkerMe.thumbCoin = Make( "ThumbCoin" );
		Add<ThumbCoin>( bunkerMe.thumbCoin );
		bunkerMe.thumbWeaponUpgrade = Make( "ThumbWeaponUpgrade" );
		ThumbWeaponUpgrade upgrade = Add<ThumbWeaponUpgrade>( bunkerMe.thumbWeaponUpgrade );
		upgrade.thumbsSec = new List<Transform>();
		// The ten gun choices are children of the upgrade object, and their stats rise in steps:
		// ThumbGun0 has damage 10 and magSize 8, while ThumbGun9 has 10 + 5 × 9 = 55 and 8 + 2 × 9
		// = 26.
		for( int i = 0; i < 10; i++ ){
			ThumbGun thumb = Add<ThumbGun>( Make( "ThumbGun" + i, upgrade.transform ) );
			thumb.damage = 10f + 5f * i;
			thumb.magSize = 8 + 2 * i;
			upgrade.thumbsSec.Add( thumb.transform );
		}
		// This must come after the Gun is added above, since OnEquipGun reads gun's Gun component;
		// it copies ThumbGun0's damage 10 and magSize 8.
		bunkerMe.OnEquipGun( upgrade.thumbsSec[0].GetComponent<ThumbGun>() );
		mGameplay.bunkerMe = bunkerMe;
		
		Transform barrier = Sprite( "Barrier" );
		barrier.position = new Vector3( 7f, -1f, 0f );
		mGameplay.barrier = Add<Barrier>( barrier );
		mGameplay.barrier.hp = 100f;
		mGameplay.barrier.width = 1f;
		
		mGameplay.bunker = Sprite( "Bunker" );
		mGameplay.bunker.position = new Vector3( 8.5f, -1f, 0f );
		mGameplay.aimDisplay = Sprite( "AimDisplay" );
		mGameplay.finger = Sprite( "Finger" );
		Sprite( "FingerTip", mGameplay.finger ).gameObject.SetActive( false );
		mGameplay.finger.gameObject.SetActive( false );
		mGameplay.finger2 = Sprite( "Finger2" );
		// Finger2 stays inactive until its OnActivate sets it active.
		Add<Finger2>( mGameplay.finger2 );
		mGameplay.finger2.gameObject.SetActive( false );
		mGameplay.tutArrow1 = Sprite( "TutArrow1" );
		mGameplay.tutArrow2 = Sprite( "TutArrow2" );
		mGameplay.tutArrow3 = Sprite( "TutArrow3" );
		
		Transform audio = Make( "Audio" );
		mGameplay.audioScream = Add<AudioSource>( audio );
		mGameplay.audioBuild = Add<AudioSource>( audio );
		// Each Add puts a separate AudioSource on the one Audio object, so the list holds three
		// distinct sources.
		mGameplay.zombieAudioList = new List<AudioSource> { Add<AudioSource>( audio ), Add<AudioSource>( audio ), Add<AudioSource>( audio ) };
		
		mGameplay.bloodShootPref = Prefab( Add<BloodShoot>( Sprite( "bloodShootPref" ) ).transform );
		mGameplay.bloodDropPref = Prefab( Add<BloodDrop>( Sprite( "bloodDropPref" ) ).transform );
		// The trail's scale grows from 0.5 to 1 over 0.5 s and then the trail deactivates; at 0.25
		// s, k is 0.5 and the scale is 0.75.
		BloodTrail trail = Add<BloodTrail>( Sprite( "bloodTrailPref" ) );
		trail.tLength = 0.5f;
		trail.scaleOriginal = 0.5f;
		trail.scaleFinal = 1f;
		mGameplay.bloodTrailPref = Prefab( trail.transform );
		mGameplay.bloodTrailList = new List<Transform>();
		mGameplay.metalSplashPref = Prefab( Add<MetalSplash>( Sprite( "metalSplashPref" ) ).transform );
		mGameplay.artyFallPref = Prefab( Sprite( "artyFallPref" ) );
		mGameplay.burntMarkPref = Prefab( Sprite( "burntMarkPref" ) );
		mGameplay.explosionPref = Prefab( Sprite( "explosionPref" ) );
		mGameplay.explosionArtyPref = Prefab( Sprite( "explosionArtyPref" ) );
		mGameplay.smokePref = Prefab( Sprite( "smokePref" ) );
		mGameplay.bulletInGroundPref = Prefab( Sprite( "bulletInGroundPref" ) );
		mGameplay.mudPref = Prefab( Sprite( "mudPref" ) );
		mGameplay.shellPref = Prefab( Sprite( "shellPref" ) );
		mGameplay.grenadePref = Prefab( Sprite( "grenadePref" ) );
		GoldDrop goldDrop = Add<GoldDrop>( Sprite( "goldDropPref" ) );
		// GoldDrop's collection rect is 0.5 world units square, and its drawn size is k ×
		// scaleFinal × 0.5, reaching 0.5 × scaleFinal when the hop ends.
		goldDrop.originalSize = 0.5f;
		mGameplay.goldDropPref = Prefab( goldDrop.transform );
		
		mGameplay.zombieShieldPref = MakeZombie( "zombieShieldPref", 40f, true );
		// The fourth entry is the same shield prefab stored in zombieShieldPref, not a second
		// copy.
		mGameplay.zombiePrefs = new List<Transform> { MakeZombie( "zombie1Pref", 30f, false ), MakeZombie( "zombie2Pref", 50f, false ), MakeZombie( "zombie3Pref", 20f, false ), mGameplay.zombieShieldPref };
		mGameplay.zombieBossPref = MakeZombie( "zombieBossPref", 40f, false );
		mGameplay.zombieList = new List<Zombie>();
	}
	
	/// <summary>
	/// A zombie prefab: its animation clips and six body parts in PartName order, and a shield when asked.
	/// </summary>
	static Transform MakeZombie( string name, float hp, bool hasShield ){
		Transform t = Make( name );
		Animation animation = Add<Animation>( t );
		foreach( string clip in new[] { "zombie_walk", "zombie_attack", "zombie_fallback", "zombie_shot" } ){
			animation.AddClip( clip );
		}
		Zombie z = Add<Zombie>( t );
		z.hp = hp;
		z.height = 2f;
		z.bodyParts = new List<Transform>();
		// These are the offsets for the six parts, indexed like Zombie.PartName: part i is named
		// after the enum member with value i, so places[i] must follow the enum's order. An index
		// with no member would give its number as the name.
		Vector3[] places = { new Vector3( 0f, -0.7f, 0f ), new Vector3( -0.3f, -0.5f, 0f ), new Vector3( 0.3f, -0.5f, 0f ), new Vector3( -0.15f, -1.2f, 0f ), new Vector3( 0.15f, -1.2f, 0f ), new Vector3( 0f, 0.2f, 0f ) };
		for( int i = 0; i < places.Length; i++ ){
			z.bodyParts.Add( Part( ( (Zombie.PartName)i ).ToString(), t, places[i] ) );
		}
		if( hasShield ){
			z.shield = Part( "shield", t, new Vector3( 0.5f, -0.5f, 0f ) );
		}
		return Prefab( t );
	}
	
	/// <summary>
	/// Sprite adds the SpriteRenderer before BodyPart is added, so BodyPart's Awake can find it
	/// with GetComponent.
	/// </summary>
	static Transform Part( string name, Transform zombie, Vector3 place ){
		Transform t = Sprite( name, zombie );
		t.position = place;
		Add<BodyPart>( t );
		return t;
	}
	
	/// <summary>
	/// A null parent leaves the object at the root.
	/// </summary>
	static Transform Make( string name, Transform parent = null ){
		Transform t = new GameObject( name ).transform;
		t.parent = parent;
		return t;
	}
	
	static Transform Sprite( string name, Transform parent = null ){
		Transform t = Make( name, parent );
		Add<SpriteRenderer>( t );
		return t;
	}
	
	static T Add<T>( Transform t ) where T : Component, new(){
		return t.gameObject.AddComponent<T>();
	}
	
	static Transform Prefab( Transform t ){
		PlayerLoop.Prefab( t.gameObject );
		return t;
	}
}
