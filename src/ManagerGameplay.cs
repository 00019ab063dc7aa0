/*
 * Runs one day of a side-view zombie defence. FixedUpdate spawns zombies at the left edge on a
 * random timer, and Update watches for a zombie crossing x = 10, which ends the game, or for a
 * cleared field, which brings the boss wave and then the day's end. Bullets and explosions are
 * resolved against the shared zombieList. Flags hold the phase: tutorial, the timed starting
 * countdown drawn in OnGUI, active play, then the summary or game over. OnSessionStart resets
 * timers and per-day counters before each day, and progress such as gold, day, records and
 * tutorial completion is kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// zombiePrefs and zombieAudioList must hold at least one element, because every spawn indexes both
/// at random.
/// </summary>
public class ManagerGameplay : MonoBehaviour {

	public ManagerGeneral mGeneral;
	public Transform bunker;
	public Transform aimDisplay;
	public Transform bloodShootPref, bloodDropPref,bloodTrailPref;
	/// <summary>
	/// Pool of trail objects filled in Awake and handed out by GenerateTrail; inactive entries are
	/// the free ones.
	/// </summary>
	public List<Transform> bloodTrailList;
	public Transform metalSplashPref;
	public Transform artyFallPref;
	public Transform burntMarkPref;
	public InputGameplay inputGP;
	public GameOverPanel GMPanel;
	public GameOverSharePanel GOSPanel;
	public SummaryPanel summary;
	public MessagePanel messagePanel;
	public BunkerMe bunkerMe;
	public Barrier barrier;
	
	/// <summary>
	/// Every zombie spawned by this manager, including tutorial dummies and boss escorts. An entry
	/// turns null once its object is destroyed, so each loop here either prunes it or skips it.
	/// </summary>
	public List<Zombie> zombieList;
	public List<Transform> zombiePrefs;
	public Transform zombieBossPref;
	public Transform zombieShieldPref;
	/// <summary>
	/// Set when the boss wave has been spawned for the day; the next time the field is clear after
	/// that, the day ends.
	/// </summary>
	public bool isBossGenerated;
	public bool isCameraShaking;
	/// <summary>
	/// A shake runs from t0CameraShake for cameraShakeLength seconds; see OnShakeCamera and Update.
	/// </summary>
	public float t0CameraShake,cameraShakeLength;
	public Transform explosionPref,explosionArtyPref;
	public Transform smokePref;
	public Transform bulletInGroundPref, mudPref;
	/// <summary>
	/// Gold drops lying on the field; the day cannot end while this list is non-empty.
	/// </summary>
	public List<Transform> goldList;
	public List<AudioSource> zombieAudioList;
	public AudioSource audioScream,audioBuild;
	
	public Transform goldDropPref,shellPref, grenadePref;
	
	public float birthRate;
	public float dayLength;
	/// <summary>
	/// Time the current day began; zombies spawn only while less than dayLength has passed since
	/// it.
	/// </summary>
	public float t0Day;
	public float t0GameOver;
	public float t0GameStarting;
	public float lengthGameOver;
	public float lengthGameStart;
	/// <summary>
	/// Random wait before the next regular zombie, redrawn after each spawn from 0.2x to 2.0x
	/// tTillNextZombieAverage.
	/// </summary>
	public float tTillNextZombie;
	public float tTillNextZombieAverage;
	public float t0LastZomebie;
	public float tCurrent;
	public float zSpeedAverage;
	/// <summary>
	/// Multiplier applied to the hp of every zombie spawned here, boss and escorts included.
	/// </summary>
	public float hpScale;
	public Rect rectLoadingGrenade, rectLoadingGun;
	public bool isGameOver; 
	public bool isDayEnding, isGameStarting;
	public bool isShowingAd;
	public GUIStyle styleMask,styleTip,styleLoading;
	/// <summary>
	/// Number of AddNumFlyingBody calls whose 2-second expiry has not yet run.
	/// </summary>
	public int numFlyingBody;
	public List<string> tips;
	/// <summary>
	/// Index into tips shown during the countdown, redrawn in each OnSessionStart.
	/// </summary>
	public int tipNum;
	
	public bool isInTutorial;
	/// <summary>
	/// Current tutorial step, advanced by LoadNextTut; step 3 is the dummy-zombie test.
	/// </summary>
	public int iTutorial;
	public TutorialPanel tutPanel;
	public Transform tutArrow1,tutArrow2,tutArrow3,finger,finger2 ;
	
	
	// Use this for initialization
	
	public void Awake ()
	{
	
		goldList = new List<Transform>();
		isGameOver = false;
		isGameStarting = false;
		isBossGenerated = false;
		lengthGameOver = 2f;
		lengthGameStart = 10f;
		dayLength = 70f;
		isCameraShaking = false;
		cameraShakeLength = 0.5f;
		styleMask = new GUIStyle();
		styleMask.normal.background = Resources.Load("Mask") as Texture2D;
		// Both loading labels sit at a quarter of the screen height and take 26% of its width and
		// 15% of its height; the grenade label starts at the middle, the gun label at 20% of the
		// width.
		rectLoadingGrenade = new Rect(Screen.width * 0.5f, Screen.height * 0.25f, Screen.width * 0.26f, Screen.height * 0.15f);
		rectLoadingGun = new Rect(Screen.width * 0.2f, Screen.height * 0.25f, Screen.width * 0.26f, Screen.height * 0.15f);
		styleLoading = new GUIStyle();
		// Font sizes are scaled against a 1366-pixel-wide screen, so on a 683-pixel screen 32
		// becomes 16.
		styleLoading.fontSize = (int) (32 * Screen.width / 1366f);
		styleLoading.normal.textColor = new Color(217f / 255, 192f / 255, 153f / 255);
		styleLoading.alignment = TextAnchor.UpperLeft;
		styleTip = new GUIStyle();
		styleTip.font = Resources.Load("Font/seguisb") as Font;
		styleTip.normal.textColor = new Color(217f / 255, 192f / 255, 153f / 255);
		styleTip.fontSize = (int) (28 * Screen.width / 1366f);
		styleTip.wordWrap = true;
		tips = new List<string>();
		// A tip is chosen by uniform random index, so an entry added three times among the 21
		// comes up three times as often as the others.
		tips.Add("Skill 'Piercing Shot' works best with a long range rifle.");
		tips.Add("Headshot deals x3 damage and generates much more gold");
		tips.Add("Headshot deals x3 damage and generates much more gold");
		tips.Add("Headshot deals x3 damage and generates much more gold");
		tips.Add("Get a more accurate gun to gain more headshots");
		tips.Add("If you like this game, please rate it in the Store. \nA nice comment in the Store is the best encouragement for the developers");
		tips.Add("It's not necessary to purchase every single gun as you go, spend some gold to upgrade your skillset and to build bunkers");
		tips.Add("Bunkers you built will automatically shoot zombies, give them long range weapons.");
		tips.Add("More powerful guns will be added with future updates");
		tips.Add("Don't forget to collect gold drops! ");
		tips.Add("Aim for the heads! ");
		tips.Add("There are fast zombies carrying explosives.");
		tips.Add("Pistols have very limited range, Rifles have the longest range.");
		tips.Add("When you get eaten by zombies the gold you earned will be saved, making your next life easier.");
		tips.Add("Clicking ads won't lose any game progress.");
		tips.Add("'Engineer' perk allows your bunkers to repair the barrier in battle.");
		tips.Add("You can recruit Grenade Squad into a bunker");
		tips.Add("Grenade can cause area damage");
		tips.Add("Double tap anywhere to throw a grenade");
		tips.Add("Pin this game to your start screen for easier access and a nice icon.");
		tips.Add("Zombies carrying shields are hard to kill. Use grenades in combination of 'Piercing Shot'.");
		
		
		
		birthRate = 0.02f;
		tTillNextZombieAverage = 3.2f;
		// With the average of 3.2 the first wait falls between 0.64 and 6.4 seconds.
		tTillNextZombie = Random.Range(tTillNextZombieAverage*0.2f, tTillNextZombieAverage*2.0f);
		zSpeedAverage = 0.4f;
		hpScale = 1.0f;
		numFlyingBody = 0;
		// The 100 trails are created once and disabled. GenerateTrail reuses an inactive one, so
		// at most 100 pooled trails can show at a time and extra requests create nothing.
		for (int i=0;i<100;i++){
			Transform pref = Instantiate(bloodTrailPref) as Transform;
			pref.gameObject.SetActive(false);
			bloodTrailList.Add(pref);
		}
		
		
		// The key defaults to 0, so the tutorial runs on the first play and is skipped once
		// LoadNextTut has stored 1.
		if (PlayerPrefs.GetInt("IsTutorialDone",0) == 1 ) isInTutorial = false; else isInTutorial = true;
		
		
	}
	
	void Start(){
		
		
		// A returning player goes straight into the day countdown. A new player gets tutorial step
		// 0 with the finger hint and no ad.
		if (PlayerPrefs.GetInt("IsTutorialDone",0) == 1 ) {
			isInTutorial = false;
			
			isGameStarting = true;
			t0GameStarting = Time.time;
		}
		else {
			isInTutorial = true;
			isGameStarting = false;
			
			tutPanel.OnActivate();
			tutPanel.msg = "Tutorial 1:\nScroll Up & Down as indicated to aim. ";
			finger.gameObject.SetActive(true);
			finger.GetChild(0).gameObject.SetActive(true);
			
			HideAd();
		}
		
	}
	
	void Update(){
		
		// Active play only; the tutorial and countdown phases are handled by the branches below.
		if (!isGameOver && !isInTutorial && !isGameStarting)
		{
		
			// The day can close only once dayLength plus 9 seconds have passed, the field is empty
			// and all gold has been picked up. The first time these hold, the boss wave spawns
			// instead; the next time, the day ends. On day 2, for example, dayLength is 64, so the
			// check opens at 73 s. isDayEnding keeps OnDayEnd from firing twice.
			if (Time.time - t0Day > dayLength+9f*1f && zombieList.Count == 0 && !isDayEnding && goldList.Count==0) {
				if (isBossGenerated) 
				{
					OnDayEnd();
					ShowAd();
				}
				else{
					GenerateBoss();
					isBossGenerated = true;
				}
			}
			
			//Zombie hit the Bunker
			for (int i=0;i<zombieList.Count;i++){
				if (zombieList[i]==null){
					zombieList.RemoveAt(i);
					i--;
				}
				else if (zombieList[i].transform.position.x > 10f ){
					//Game over
					Destroy(zombieList[i].gameObject);
					zombieList.RemoveAt(i);
					OnGameOver();
					ShowAd();
					break;
				}
				
			}
			for (int i=0;i<goldList.Count;i++){
				if (goldList[i]==null){
					goldList.RemoveAt(i);
				}
			}
			// Once thumbCoin is obtained, drops are collected without touching. Any drop older
			// than 2 seconds is fed to CheckGoldDropCollection using its own position as the touch
			// point.
			if (bunkerMe.thumbCoin.GetComponent<ThumbCoin>().isObtained == 1 ){
				//Handle Touching of gold drops.
				for (int i=0;i<goldList.Count;i++){
					if (goldList[i]==null){
						goldList.RemoveAt(i);
					}
					else if (Time.time - goldList[i].GetComponent<GoldDrop>().t0 > 2f) {
						CheckGoldDropCollection(goldList[i].transform.position);
					}
				}
			}
		}
		else if (isInTutorial && iTutorial==3){
			for (int i=0;i<zombieList.Count;i++){
				if (zombieList[i]==null){
					zombieList.RemoveAt(i);
				}
			}
			if (zombieList.Count == 0 && !tutPanel.isShowingButton){
				tutPanel.isShowingButton = true;
				tutPanel.styleNext.normal.background = Resources.Load("ButtonStartGame") as Texture2D;
			}
		}
		else if (isGameStarting){
			if (Time.time - t0GameStarting > lengthGameStart) {
				isGameStarting = false;
				HideAd();

                if (mGeneral.mLevelup.audioBG.isPlaying)
                {
                    mGeneral.mLevelup.audioBG.Stop();
                }
			}
		}
		
		//Handle Camera shake	
		if (isCameraShaking){
			// During a shake, x swings by up to 0.1 units at 70 radians per second while y and z
			// stay put.
			Camera.main.transform.position = new Vector3(0.1f * Mathf.Sin(Time.time*70f),Camera.main.transform.position.y, Camera.main.transform.position.z);
			if (Time.time - t0CameraShake > cameraShakeLength){
				isCameraShaking = false;
			}
		}	
	
	}
	
	void FixedUpdate(){
		// Snapshot of the time used by the spawn timer and the label pulse below.
		tCurrent = Time.time;
		
		
		
		//Handle Zombie generation
		if (!isInTutorial && !isGameStarting && !isGameOver && (tCurrent - t0Day < dayLength) && (tCurrent - t0LastZomebie > tTillNextZombie) ){
			
			GenerateZombie();
				
		}
		
		// While the grenade cooldown or a magazine reload is running, the loading text pulses with
		// alpha 0.6 ± 0.3 at 8 radians per second; OnGUI draws it with styleLoading.
		if (tCurrent-bunkerMe.t0Grenade < bunkerMe.intervalGrenade){
			styleLoading.normal.textColor =  new Color(217f / 255, 192f / 255, 153f / 255 , 0.6f + 0.3f * Mathf.Sin(tCurrent*8f));

		}
		if (bunkerMe.gun.GetComponent<Gun>().isReloadingMag){
			styleLoading.normal.textColor =  new Color(217f / 255, 192f / 255, 153f / 255 , 0.6f + 0.3f * Mathf.Sin(tCurrent*8f));
		}
			
	}
	
	/// <summary>
	/// Returns the point one world unit along the main camera's ray through the given screen point.
	/// It is static so touch handlers can use it without an instance.
	/// </summary>
	public static Vector3 CastRayToWorld(Vector3 position_screen)
	{
		Ray ray = Camera.main.ScreenPointToRay(position_screen);
		Vector3 position_world = ray.origin + ray.direction * 1.0f;
		return position_world;	
	
	}
	
	/// <summary>
	/// Starts or restarts the shake; Update drives it until cameraShakeLength has passed.
	/// </summary>
	public void OnShakeCamera(){
		isCameraShaking = true;
		t0CameraShake = Time.time;
	}
	
	
	public void GenerateTrail(Vector3 p, float a ){
		//Using the trail in an object pool;
		for (int i=0;i<bloodTrailList.Count;i++){
			// Takes the first inactive pooled trail; when all are active the request is dropped.
			if (!bloodTrailList[i].gameObject.activeSelf){
				bloodTrailList[i].gameObject.SetActive(true);
				bloodTrailList[i].GetComponent<BloodTrail>().Initialize(p,a);
				break;
			}

		}
	}
	
	public void GenerateArtyFire(int numDrop){
		for (int i=0;i<numDrop;i++){
			Instantiate(artyFallPref);
		}
	}
	
	public void GenerateZombie(){
		
		// The integer Random.Range excludes its upper bound, so any prefab index can be drawn.
		Transform pref = Instantiate(zombiePrefs[Random.Range(0,zombiePrefs.Count)]) as Transform;
		// The lane y lies in [-3.8, 2.2], and z gets 0.1·y − 0.4 added so draw order follows the
		// lane height.
		float ay = Random.Range(-3.8f,2.2f);
		pref.position = new Vector3(-9.5f,ay, pref.position.z+ay*0.1f-0.4f);
		//Modification here for zombie types;
		Zombie z = pref.GetComponent<Zombie>();
		// Speed is 0.4–1.5x zSpeedAverage, and the walk animation speed is set to the same value
		// so the gait matches the movement.
		z.speed = Random.Range(zSpeedAverage*0.7f,zSpeedAverage*1.5f);
		z.hp *= hpScale;
		z.animation["zombie_walk"].speed = 1f * z.speed;
		// A shield gets twice the body hp after hpScale has been applied.
		if (z.shield != null) {
			z.hpShield = z.hp*2.0f;
		}
		// Unity names instances "<prefab>(Clone)", so this picks instances of zombie3Pref. They
		// move 1.4x faster and carry a bomb that makes smoke.
		if (z.name == "zombie3Pref(Clone)"){
			z.speed *= 1.4f;
			z.isCarryingBomb = true;
			z.InvokeGenerateSmoke();
		}
		zombieList.Add(z);
		zombieAudioList[Random.Range(0,zombieAudioList.Count)].Play();
		t0LastZomebie = Time.time;
		tTillNextZombie = Random.Range(tTillNextZombieAverage*0.2f, tTillNextZombieAverage*2.0f);
	}
	
	public void GenerateBoss(){
		Transform pref = Instantiate(zombieBossPref) as Transform;
		// The boss starts at x = -11, behind the -9.5 of regular spawns, at a y between -2 and 0.
		float ay = Random.Range(-2.0f,0f);
		pref.position = new Vector3(-11f,ay, pref.position.z+ay*0.1f);
		Zombie z = pref.GetComponent<Zombie>();
		z.isBoss = true;
		z.speed = Random.Range(zSpeedAverage*1.0f,zSpeedAverage*1.5f);
		z.hp *= hpScale;
		// Boss hp is scaled by 5 + 1.2·day, so on day 10 it is 17x hpScale-adjusted hp, and its
		// damage is tripled.
		z.hp *= 5.0f+mGeneral.day*1.2f;
		z.damage *= 3.0f;

		z.animation["zombie_walk"].speed = 1f * z.speed;
		zombieList.Add(z);
		zombieAudioList[Random.Range(0,zombieAudioList.Count)].Play();
		
		// After day 3, 12 and 25, one more escort each is cloned from the last entry in
		// zombiePrefs, so up to three in all. Each escort takes the boss's speed, gets a shield
		// worth 4x its hp, and is placed just above or below the boss's lane.
		if (mGeneral.day>3){
			pref = Instantiate(zombiePrefs[zombiePrefs.Count-1]) as Transform;
			pref.position = new Vector3(-9.5f,z.transform.position.y-0.3f, pref.position.z+ay*0.1f);
			pref.GetComponent<Zombie>().speed = z.speed;
			pref.GetComponent<Zombie>().hp *= hpScale;
			pref.GetComponent<Zombie>().animation["zombie_walk"].speed = 1f * z.speed;
			if (pref.GetComponent<Zombie>().shield != null) {
				pref.GetComponent<Zombie>().hpShield = pref.GetComponent<Zombie>().hp *4.0f;
			}
			zombieList.Add(pref.GetComponent<Zombie>());
			zombieAudioList[Random.Range(0,zombieAudioList.Count)].Play();
		}
		if (mGeneral.day>12){
			pref = Instantiate(zombiePrefs[zombiePrefs.Count-1]) as Transform;
			pref.position = new Vector3(-9.5f,z.transform.position.y+0.5f, pref.position.z+ay*0.1f);
			pref.GetComponent<Zombie>().speed = z.speed;
			pref.GetComponent<Zombie>().hp *= hpScale;
			pref.GetComponent<Zombie>().animation["zombie_walk"].speed = Random.Range(0.9f,1.1f) * z.speed;
			if (pref.GetComponent<Zombie>().shield != null) {
				pref.GetComponent<Zombie>().hpShield = pref.GetComponent<Zombie>().hp *4.0f;
			}
			zombieList.Add(pref.GetComponent<Zombie>());
			zombieAudioList[Random.Range(0,zombieAudioList.Count)].Play();
		}
		
		
		if (mGeneral.day>25){
			pref = Instantiate(zombiePrefs[zombiePrefs.Count-1]) as Transform;
			pref.position = new Vector3(-8.6f,z.transform.position.y+0.1f, pref.position.z+ay*0.1f);
			pref.GetComponent<Zombie>().speed = z.speed;
			pref.GetComponent<Zombie>().hp *= hpScale;
			pref.GetComponent<Zombie>().animation["zombie_walk"].speed = Random.Range(0.9f,1.1f) * z.speed;
			if (pref.GetComponent<Zombie>().shield != null) {
				pref.GetComponent<Zombie>().hpShield = pref.GetComponent<Zombie>().hp *4.0f;
			}
			zombieList.Add(pref.GetComponent<Zombie>());
			zombieAudioList[Random.Range(0,zombieAudioList.Count)].Play();
		}
	}
	
	
	public void ExplosionZombieDetection(Vector2 pExplosion, float damage,float radius){
		
		// Every zombie whose centre lies within the radius in the x–y plane is hit for 0.7–1.3x
		// damage. The second argument truncates to 0 for draws below 1.0 and to 1 otherwise, so
		// about 7 draws in 8 give 1.
		foreach (Zombie z in zombieList){
			if (z!=null){
				Vector2 pCenter = new Vector2(z.transform.position.x, z.transform.position.y);
				if (Vector2.Distance(pExplosion,pCenter)< radius){
					z.OnShot(Random.Range(0.7f,1.3f)*damage,(int)Random.Range(0.9f,1.7f));	
					Transform bd = Instantiate(bloodDropPref) as Transform;
					bd.GetComponent<BloodDrop>().Initialize(new Vector3(z.transform.position.x+Random.Range(-0.5f,0.6f),z.transform.position.y-z.GetComponent<Zombie>().height*0.7f,-0.1f), Random.Range(0f,360f));
				}
			}	
			
		}
	}
	
	/// <summary>
	/// Tests the shot segment against each standing zombie with x greater than pEnd.x by
	/// interpolating the bullet's y at the zombie's x. A hit needs that y between the zombie's y −
	/// 0.7·height and y + 0.28·height, and a head hit needs it above y − 0.05·height. For example,
	/// with pStart (8,0), pEnd (-10,2) and a zombie at x −1, y 1.2, height 2: t = 0.5 and p.y = 1,
	/// which is inside [-0.2, 1.76] but below 1.1, so it is a body shot.
	/// </summary>
	public void BulletZombieDetection(Vector2 pStart, Vector2 pEnd, Gun gun, bool isPiercing, float isCritical, bool isAIHeadShot, Transform bullet){
		Zombie zHit = null;
		Vector2 pOnZombie = new Vector2(-999f, 0f);
		foreach (Zombie z in zombieList){
			if (z!=null){
				if (z.transform.position.x > pEnd.x && z.state!=Zombie.State.fall ){
					Vector2 p = Vector2.Lerp(pStart,pEnd, (z.transform.position.x - pStart.x)/(pEnd.x-pStart.x));
					if (p.y > z.transform.position.y-z.height*0.7f){
						if (p.y < z.transform.position.y+z.height*0.28f){
							// A piercing shot damages every zombie in the band as the loop reaches
							// it. Otherwise only candidates are recorded, and the one dealt with
							// after the loop is the one with the largest x.
							if (isPiercing){
								pOnZombie = p;
								if (p.y > z.transform.position.y - z.height*0.05f || isAIHeadShot) {
									// Head hits add 2x critical damage and body hits add 3x. With
									// damage 10 and isCritical 1 that gives 30 for the head and 40
									// for the body.
									z.OnHeadShot(gun.damage+2f*isCritical*gun.damage);
									
								}
								else {
									z.OnShot(gun.damage+3f*isCritical*gun.damage, isCritical);	
								}
								// In piercing mode a shielded zombie takes both the body damage
								// and the shield damage; in single-hit mode below, the shield
								// takes the whole shot.
								if (z.shield!=null){
									z.OnShieldShot(gun.damage+3f*isCritical*gun.damage);
									Transform ms = Instantiate(metalSplashPref) as Transform;
									ms.GetComponent<MetalSplash>().Initialize(new Vector3(pOnZombie.x+0.7f, pOnZombie.y, z.transform.position.z-0.2f), Mathf.Rad2Deg * Mathf.Atan2(pStart.y - pEnd.y, pStart.x - pEnd.x));

								}
								
								// The angle points back along the bullet, toward the shooter.
								float angleBlood = Mathf.Rad2Deg * Mathf.Atan2(pStart.y - pEnd.y, pStart.x - pEnd.x);
								Transform b = Instantiate(bloodShootPref) as Transform;
								b.GetComponent<BloodShoot>().Initialize(pOnZombie,angleBlood);
								Transform bd = Instantiate(bloodDropPref) as Transform;
								bd.GetComponent<BloodDrop>().Initialize(new Vector3(z.transform.position.x+Random.Range(-0.5f,0.6f),z.transform.position.y-z.GetComponent<Zombie>().height*0.7f,-0.1f), Random.Range(0f,360f));
								Transform bt = Instantiate(bloodTrailPref) as Transform;
								bt.GetComponent<BloodTrail>().Initialize( new Vector3(pOnZombie.x, pOnZombie.y, -1f),Random.Range(0f,360f));
								bt.GetComponent<BloodTrail>().tLength = 0.5f;
								bt.GetComponent<BloodTrail>().scaleOriginal = 0.8f;
								bt.GetComponent<BloodTrail>().scaleFinal = 1.2f;
								// The label's screen y is flipped because GUI y grows downward
								// while WorldToScreenPoint y grows upward. It then rises 5% of the
								// screen height while fading out over 1.3 s.
								if (z!=null) {
									bt.parent = z.transform;
									if (isCritical == 1f){
										Transform lb = Instantiate(mGeneral.mLevelup.labelPref) as Transform;
										lb.GetComponent<Label>().Initialize("Critical",(int)(Screen.width * 0.03f), (int)(Screen.width * 0.03f));
										lb.GetComponent<Label>().styleMsg.alignment = TextAnchor.MiddleRight;
										lb.GetComponent<Label>().styleMsg.fontSize = (int) (24 * Screen.width / 1366f);
										Vector2 pStartLabel = new Vector2(Camera.main.WorldToScreenPoint(pOnZombie).x, Screen.height*0.95f - Camera.main.WorldToScreenPoint(pOnZombie).y);
										
										lb.GetComponent<Label>().StartMoving(pStartLabel, pStartLabel-new Vector2(0f, Screen.height*0.05f),1.3f,true);
										lb.GetComponent<Label>().StartColorChange(Color.white, new Color(1f,1f,1f,0f), 1.3f);
									}
								}
							}
							else if (p.x > pOnZombie.x ){
								// Lerp at the zombie's x already gives p.x equal to that x, so
								// comparing p.x keeps the hit with the largest x; the starting
								// value of -999 lets the first candidate win.
								zHit = z;
								pOnZombie = p;
								pOnZombie.x = z.transform.position.x;
								
							}
						}
					}
				}
			}
		}
		
		if (zHit!=null) {
			// The shield absorbs the shot, and the bullet is drawn ending 0.5 units right of the
			// zombie.
			if (zHit.shield!=null){
				zHit.OnShieldShot(gun.damage+3f*isCritical*gun.damage);
				bullet.GetComponent<Bullet>().SetLength(zHit.transform.position + new Vector3(0.5f,0f,0f)); 
				Transform ms = Instantiate(metalSplashPref) as Transform;
				ms.GetComponent<MetalSplash>().Initialize(new Vector3(pOnZombie.x+0.7f, pOnZombie.y, zHit.transform.position.z-0.2f), Mathf.Rad2Deg * Mathf.Atan2(pStart.y - pEnd.y, pStart.x - pEnd.x));
									
			}
			else {
				// The bullet is drawn only up to the zombie it hit.
				bullet.GetComponent<Bullet>().SetLength(zHit.transform.position);
				if (pOnZombie.y > zHit.transform.position.y - zHit.height*0.05f || isAIHeadShot) {
					zHit.OnHeadShot(gun.damage+2f*isCritical*gun.damage);
					
				}
				else {
					zHit.OnShot(gun.damage+3f*isCritical*gun.damage, isCritical);	
				}
				float angleBlood = Mathf.Rad2Deg * Mathf.Atan2(pStart.y - pEnd.y, pStart.x - pEnd.x);
				Transform b = Instantiate(bloodShootPref) as Transform;
				b.GetComponent<BloodShoot>().Initialize(pOnZombie,angleBlood);
				Transform bd = Instantiate(bloodDropPref) as Transform;
				bd.GetComponent<BloodDrop>().Initialize(new Vector3(zHit.transform.position.x+Random.Range(-0.5f,0.6f),zHit.transform.position.y-zHit.GetComponent<Zombie>().height*0.7f+Random.Range(-0.1f,0.1f),-0.01f), Random.Range(0f,360f));
				Transform bt = Instantiate(bloodTrailPref) as Transform;
				bt.GetComponent<BloodTrail>().Initialize( new Vector3(pOnZombie.x + Random.Range(-0.08f,0.08f), pOnZombie.y, -1f),Random.Range(0f,360f));
				bt.GetComponent<BloodTrail>().tLength = 0.5f;
				bt.GetComponent<BloodTrail>().scaleOriginal = 0.8f;
				bt.GetComponent<BloodTrail>().scaleFinal = 1.2f;
				if (zHit!=null) {
					bt.parent = zHit.transform;
				}
				if (isCritical == 1f){
					Transform lb = Instantiate(mGeneral.mLevelup.labelPref) as Transform;
					lb.GetComponent<Label>().Initialize("Critical",(int)(Screen.width * 0.03f), (int)(Screen.width * 0.03f));
					lb.GetComponent<Label>().styleMsg.alignment = TextAnchor.MiddleRight;
					lb.GetComponent<Label>().styleMsg.fontSize = (int) (24 * Screen.width / 1366f);
					Vector2 pStartLabel = new Vector2(Camera.main.WorldToScreenPoint(zHit.transform.position).x, Screen.height*0.95f - Camera.main.WorldToScreenPoint(zHit.transform.position).y);
					
					lb.GetComponent<Label>().StartMoving(pStartLabel, pStartLabel-new Vector2(0f, Screen.height*0.05f),1.3f,true);
					lb.GetComponent<Label>().StartColorChange(Color.white, new Color(1f,1f,1f,0f), 1.3f);
				}
				
			}
		}
		else {
			// On a miss, ground effects appear only when the end point is below y = 2. The loop
			// bound is redrawn each pass, so it makes one or two smoke puffs, and the bullet mark
			// is rotated along the direction of travel.
			if (pEnd.y < 2f){
				bullet.GetComponent<Bullet>().SetLength(pEnd);
				for (int i=0;i<Random.Range(1,3);i++){
					Transform p = Instantiate(smokePref) as Transform;
					p.position = new Vector3(pEnd.x,pEnd.y,-0.1f);
				}
				Transform m = Instantiate(bulletInGroundPref) as Transform;
				m.position = new Vector3(pEnd.x,pEnd.y,-0.1f);
				m.eulerAngles = new Vector3( 0f , 0f, Mathf.Atan2(pEnd.y - pStart.y, pEnd.x - pStart.x)*180f/Mathf.PI);
			}
		}
		
	}
	
	public  void OnGUI(){
		// Loading labels share depth 3 and the pulsing colour set in FixedUpdate.
		if (bunkerMe.isReloadingGrenade){
			GUI.depth = 3;
			GUI.Label(rectLoadingGrenade, "Loading Grenades...", styleLoading);
		}
		if (bunkerMe.gun.GetComponent<Gun>().isReloadingMag){
			GUI.depth = 3;
			GUI.Label(rectLoadingGun, "Loading Rounds...", styleLoading);
		}
		if (isGameOver){
			GUI.depth = 2;
			// The mask fades in over lengthGameOver; Lerp clamps, so it stays opaque afterwards.
			float alpha = Mathf.Lerp (0f, 1f, (Time.time - t0GameOver)/lengthGameOver);
			GUI.color = new Color(1f,1f,1f,alpha);
			GUI.Label(new Rect(0f, 0f ,Screen.width, Screen.height), string.Empty, styleMask);
		}
		if (isGameStarting){
			GUI.depth = 2;
			// The mask fades in over the first 20% of the countdown and out over the last 20%.
			// With 10 s, alpha rises from 0 to 2 s, holds at 1, and falls from 8 to 10 s.
			float alpha = Mathf.Lerp(0f, 1f, (Time.time - t0GameStarting)/(lengthGameStart*0.2f));
			if (Time.time - t0GameStarting > lengthGameStart*0.8f){
				alpha = Mathf.Lerp (1f, 0f, (Time.time - t0GameStarting-(lengthGameStart*0.8f))/(lengthGameStart*0.2f));
			}
			GUI.color = new Color(1f,1f,1f,alpha);
			GUI.Label(new Rect(0f, 0f ,Screen.width, Screen.height), string.Empty, styleMask);
			// styleTip is shared by both labels, so its size is set before each one. The countdown
			// number is truncated: 3.4 s into a 10 s countdown it shows 6.
			styleTip.fontSize = (int)(90 * Screen.width/1366f);
			GUI.Label(new Rect(Screen.width*0.1f, Screen.height*0.2f, Screen.width*0.8f, Screen.height*0.4f), "Day " +mGeneral.day.ToString()+ " Starting... " + ((int)(lengthGameStart - (Time.time - t0GameStarting))).ToString(), styleTip);
			styleTip.fontSize = (int)(36 * Screen.width/1366f);
			GUI.Label(new Rect(Screen.width*0.1f, Screen.height*0.5f, Screen.width*0.8f, Screen.height*0.4f), "Tips:\n"+tips[tipNum], styleTip);
		
		}
	}
	
	/// <summary>
	/// Only x and y of the point are tested against each drop's rect. Every uncollected drop that
	/// contains it is collected, so overlapping drops can go in one call, and each drop's amount is
	/// added to both the day's tally and the total gold.
	/// </summary>
	public void CheckGoldDropCollection(Vector3 pTouch){
		Vector2 pTouch2 = new Vector2(pTouch.x,pTouch.y);
		for (int i=0;i<goldList.Count;i++){
			if (goldList[i] == null ) {
				goldList.RemoveAt(i);
			}
			else {
				GoldDrop gd = goldList[i].GetComponent<GoldDrop>();
				
				if (gd.rect.Contains(pTouch2) && !gd.isCollected){
					
					gd.OnCollection();
					mGeneral.goldCollectedToday += gd.amount;
					mGeneral.gold += gd.amount;
					Transform labelCoin = Instantiate(mGeneral.mLevelup.labelPref) as Transform;
					// The "+amount" label with a coin icon rises 10% of the screen height while
					// fading out over 1 second.
					labelCoin.GetComponent<Label>().Initialize("+"+gd.amount.ToString() + "     \r",Resources.Load("GoldCoin") as Texture2D,(int)(Screen.width * 0.03f), (int)(Screen.width * 0.03f));
					labelCoin.GetComponent<Label>().styleMsg.alignment = TextAnchor.MiddleRight;
					Vector2 pStart = new Vector2(Camera.main.WorldToScreenPoint(goldList[i].position).x, Screen.height*0.95f - Camera.main.WorldToScreenPoint(goldList[i].position).y);
					
					
					labelCoin.GetComponent<Label>().StartMoving(pStart, pStart-new Vector2(0f, Screen.height*0.1f),1f,true);
					labelCoin.GetComponent<Label>().StartColorChange(Color.white, new Color(1f,1f,1f,0f), 1.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Each call closes the panel, sets up the next step, reopens the panel after 0.3 s and
	/// increments iTutorial. Step 0 swaps the finger hints and equips the gun at thumbsSec index 9,
	/// step 1 asks for a grenade, and step 2 spawns the dummies.
	/// </summary>
	public void LoadNextTut(){
		tutPanel.OnDeactivate();
		// Finishing the tutorial equips the gun at index 0, stores the done flag, starts the
		// countdown and the day clock, and returns early, so the panel is not reopened and the
		// step does not advance.
		if (iTutorial >= 3) {
			isInTutorial = false;
			bunkerMe.OnEquipGun(bunkerMe.thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec[0].GetComponent<ThumbGun>()); 
			PlayerPrefs.SetInt("IsTutorialDone",1);
			isGameStarting = true;
			t0GameStarting = Time.time;
			t0Day = Time.time;
			ShowAd();
			return;
		}
		else if (iTutorial == 0 ){
			tutPanel.msg = "Tutorial 2:\nPress & Hold button as indicated to shoot";
			Destroy(finger.gameObject);
			finger2.GetComponent<Finger2>().OnActivate();
			bunkerMe.OnEquipGun(bunkerMe.thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec[9].GetComponent<ThumbGun>());
			
		}
		else if (iTutorial == 1){
			tutPanel.msg = "Tutorial 3:\nDouble tap a location to throw a grenade. \nTry it now.";
			Destroy(finger2.gameObject);
		}
		else if (iTutorial == 2){
			
			tutPanel.isShowingButton = false;
			tutPanel.msg = "Tutorial 4:\nNow to prove you're ready for battle kill these dummy zombies";
			// The three dummies stand still (speed 0) near x = 3 with fixed hp of 40, 80 and 30;
			// Update ends the step once all are gone.
			Transform pref = Instantiate(zombiePrefs[Random.Range(0,zombiePrefs.Count)]) as Transform;
			float ay = 1.5f;
			pref.position = new Vector3(3f,ay, pref.position.z+ay*0.1f-0.4f);
			//Modification here for zombie types;
			Zombie z = pref.GetComponent<Zombie>();
			z.speed =0f;
			z.hp= 40f;
			z.animation["zombie_walk"].speed = 0.5f;
			zombieList.Add(z);
			
			pref = Instantiate(zombiePrefs[Random.Range(0,zombiePrefs.Count)]) as Transform;
			ay = -0.5f;
			pref.position = new Vector3(2.5f,ay, pref.position.z+ay*0.1f-0.4f);
			//Modification here for zombie types;
			z = pref.GetComponent<Zombie>();
			z.speed =0f;
			z.hp= 80f;
			z.animation["zombie_walk"].speed = 0.5f;
			zombieList.Add(z);
			
			pref = Instantiate(zombiePrefs[Random.Range(0,zombiePrefs.Count)]) as Transform;
			ay = -2.5f;
			pref.position = new Vector3(3f,ay, pref.position.z+ay*0.1f-0.4f);
			//Modification here for zombie types;
			z = pref.GetComponent<Zombie>();
			z.speed =0f;
			z.hp= 30f;
			z.animation["zombie_walk"].speed = 0.4f;
			zombieList.Add(z);
		}
		
		tutPanel.OnAactivateDelayed(0.3f);
		iTutorial ++;
	}
	
	public void OnGameOver(){
		isGameOver = true;
		t0GameOver = Time.time;
		// A new record needs both day > 4 and a day above the saved record. It opens the share
		// panel instead of the usual one, and either panel appears after 2.5 s, at the same moment
		// as the scream.
		if (mGeneral.day > PlayerPrefs.GetInt("dayRecord",0) && mGeneral.day > 4){
			GOSPanel.OnAactivateDelayed(2.5f);
			PlayerPrefs.SetInt("dayRecord",mGeneral.day);
			ManagerGeneral.dayRecord = mGeneral.day;
		}
		else {
			GMPanel.OnAactivateDelayed(2.5f);
		}
		// Gold is saved on death so it carries over to the next life.
		PlayerPrefs.SetInt("gold",mGeneral.gold);
		Invoke("PlayScream",2.5f);
		
	}
	
	public void PlayScream(){
		audioScream.Play();
	}
	
	public void OnDayEnd(){
		// isDayEnding stops Update from ending the day again. The kills are added to a running
		// static total, which is saved only when it exceeds the stored record.
		isDayEnding = true;
		summary.OnActivate();
		PlayerPrefs.SetInt("day",mGeneral.day);
		ManagerGeneral.killRecord += mGeneral.kill;
		if (PlayerPrefs.GetInt("killRecord",0) < ManagerGeneral.killRecord ){
			PlayerPrefs.SetInt("killRecord", ManagerGeneral.killRecord);
		}
	}
	
	public void ShowAd(){
		// Ads are shown only in the free version or during a trial; HideAd always hides them.
		if (!mGeneral.isPaidVersion || mGeneral.mLevelup.startGP.isInTrial) {
    		WP8CallBack.CreateAd(string.Empty);
    		isShowingAd = true;
    		mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = true;
   		}
	
	}
	public void HideAd(){
		isShowingAd = false;
		mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled = false;
		WP8CallBack.HideAd(string.Empty);
	}
	
	public void AddNumFlyingBody(){
		numFlyingBody ++;
		// Each call schedules its own decrement 2 seconds later, so overlapping calls stack.
		Invoke("ReduceNumFlyingBody",2f);
	}
	
	public void ReduceNumFlyingBody(){
		numFlyingBody --;
	}
	
	public void OnSessionEnd(){
		aimDisplay.gameObject.SetActive(false);
		inputGP.gameObject.SetActive(false);
		barrier.isRepairing = false;
		// OnSessionStart reads this value back, using 100 when nothing has been stored.
		PlayerPrefs.SetFloat("barrier",barrier.hp);
	}
	
	public void OnSessionStart(){
		
		inputGP.gameObject.SetActive(true);
		//Input Panel control should be disabled initially since there is an unfinished animation
		inputGP.isInControl = false;
		inputGP.GetComponent<InputGameplay>().buttonFire.Initialize(bunkerMe.gun.GetComponent<Gun>().magSize);
		// Day 1 has a 7-second countdown and later days have 10 seconds.
		if (mGeneral.day == 1) { lengthGameStart  = 7f;}
		else { lengthGameStart = 10f; }
		t0Day = Time.time;
		// Days grow 2 seconds longer each time: day 5 spawns for 70 s, and its end check opens at
		// 79 s.
		dayLength = 60f + mGeneral.day*2f;
		isDayEnding = false;
		isGameStarting = true;
		isBossGenerated = false;
		t0GameStarting = Time.time;
		tipNum = Random.Range(0,tips.Count);
		// The per-day tallies and the flying-body count start at zero each day, while the barrier
		// keeps the hp saved at the last OnSessionEnd.
		barrier.hp = PlayerPrefs.GetFloat("barrier", 100f);
		mGeneral.kill = 0;
		mGeneral.headshot = 0;
		mGeneral.goldCollectedToday = 0;
		numFlyingBody = 0;
		inputGP.numArtyCall = 0;
		if (!isInTutorial){
			ShowAd();
		}
	}
	
	

	
	
}
