/*
 * Plays the day cycle through Game's frame stepping and simulated clicks. It covers the tutorial,
 * a day's intro countdown, spawning and the barrier, the boss day and its summary, game over, and
 * the saved records. Clicks hit controls recorded during the previous frame's OnGUI, so a frame is
 * stepped before each one. PlayerPrefs is read from the file-backed prefs to see what the game
 * wrote. Starting with IsTutorialDone=1 skips the tutorial, and times count from Start, which sets
 * t0Day to the shared clock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests{
	[Fact]
	public void TutorialRunsItsFourStepsThenStartsTheFirstDay(){
		ManagerGameplay g = Game.Start();
		// One frame runs OnGUI, so the tutorial's first draw exists before anything is checked or
		// clicked.
		Game.Wait( 0.02f );
		SpriteRenderer banner = g.mGeneral.adBanner.GetComponent<SpriteRenderer>();
		Gun gun = g.bunkerMe.gun.GetComponent<Gun>();
		List<Transform> thumbs = g.bunkerMe.thumbWeaponUpgrade.GetComponent<ThumbWeaponUpgrade>().thumbsSec;
		Assert.True( g.finger.gameObject.activeSelf );
		Assert.False( banner.enabled );
		
		Game.Click( "button ButtonNext" );
		// The first Next gives the gun the damage of the tenth weapon thumb for the tutorial.
		Assert.Equal( thumbs[9].GetComponent<ThumbGun>().damage, gun.damage );
		Assert.True( g.finger2.gameObject.activeSelf );
		Game.Wait( 0.4f );
		Game.Click( "button ButtonNext" );
		Game.Wait( 0.4f );
		Assert.True( Game.Shows( "\"Tutorial 3:" ) );
		Game.Click( "button ButtonNext" );
		Game.Wait( 0.4f );
		// The third step puts three zombies on the field, and step 4 draws no button at all while
		// they stand.
		Assert.Equal( 3, g.zombieList.Count );
		Assert.True( Game.Shows( "\"Tutorial 4:" ) );
		Assert.False( Game.Shows( "button" ) );
		
		foreach( Zombie z in g.zombieList.ToList() ){
			z.OnShot( 1000f, 0f );
		}
		// All three are killed with 1000 damage, and 3.1 s later the start button is drawn.
		Game.Wait( 3.1f );
		Game.Click( "button ButtonStartGame" );
		Assert.False( g.isInTutorial );
		Assert.True( g.isGameStarting );
		Assert.Equal( 1, PlayerPrefs.GetInt( "IsTutorialDone", 0 ) );
		// Starting the game puts the gun back to the first thumb's damage and shows the banner
		// that the tutorial kept hidden.
		Assert.Equal( thumbs[0].GetComponent<ThumbGun>().damage, gun.damage );
		Assert.True( banner.enabled );
	}
	
	[Fact]
	public void DayIntroFadesTheMaskAndCountsDownWithATipThenHidesTheAdAndStopsTheMusic(){
		ManagerGameplay g = Game.Start( "IsTutorialDone=1" );
		g.mGeneral.mLevelup.audioBG.Play();
		g.ShowAd();
		Game.Wait( 1f );
		// The mask alpha is halfway at 1 s and full at 5.5 s, with the countdown at 4 and a tip.
		// It is halfway again at 9 s, and past 10 s the intro is over.
		Assert.Equal( 0.5f, GUI.color.a, 2 );
		Game.Wait( 4.5f );
		Assert.Equal( 1f, GUI.color.a, 2 );
		Assert.True( Game.Shows( "\"Day 1 Starting... 4\"" ) );
		Assert.True( Game.Shows( "\"Tips:\\n" ) );
		Game.Wait( 3.5f );
		Assert.Equal( 0.5f, GUI.color.a, 2 );
		Game.Wait( 1.1f );
		Assert.False( g.isGameStarting );
		// Ending the intro stops the music and hides the ad that were both started above.
		Assert.False( g.mGeneral.mLevelup.audioBG.isPlaying );
		Assert.False( g.mGeneral.adBanner.GetComponent<SpriteRenderer>().enabled );
	}
	
	[Fact]
	public void ZombiesComeWearTheBarrierDownAndWalkOnOnceItBreaks(){
		ManagerGameplay g = Game.Start( "IsTutorialDone=1" );
		// 20 s is well past the 10 s intro, so spawns have come. Every zombie must be between x
		// -9.5 and 0 and within its speed range, with bomb carriers allowed up to 0.84.
		Game.Wait( 20f );
		Assert.NotEmpty( g.zombieList );
		foreach( Zombie z in g.zombieList ){
			Assert.InRange( z.transform.position.x, -9.5f, 0f );
			Assert.InRange( z.speed, 0.28f, z.isCarryingBomb ? 0.84f : 0.6f );
		}
		
		// With zombiePrefs narrowed to its third entry, GenerateZombie makes a bomb carrier. Its
		// speed is at least 1.4 times the 0.28 floor, which is 0.392.
		g.zombiePrefs = new List<Transform> { g.zombiePrefs[2] };
		g.GenerateZombie();
		Zombie bomb = g.zombieList.Last();
		Assert.True( bomb.isCarryingBomb );
		Assert.InRange( bomb.speed, 0.28f * 1.4f, 0.84f );
		Game.Wait( 0.3f );
		Assert.True( Game.Count( "smokePref(Clone)" ) > 0 );
		// x 6.5 puts the bomb at the barrier. One frame later it has blown, taking 20 to 30 off
		// the barrier's 100, and is gone.
		bomb.transform.position = new Vector3( 6.5f, 0f, 0f );
		Game.Wait( 0.02f );
		Assert.InRange( 100f - g.barrier.hp, 20f, 30f );
		Assert.True( bomb == null );
		
		Zombie walker = g.zombieList.First( z => z != null && !z.isCarryingBomb );
		// A walker at the same x attacks, and in 1 s the barrier loses about 1 hp.
		walker.transform.position = new Vector3( 6.5f, 0f, 0f );
		float hp = g.barrier.hp;
		Game.Wait( 1f );
		Assert.Equal( Zombie.State.attack, walker.state );
		Assert.Equal( hp - 1f, g.barrier.hp, 1 );
		// With the barrier at 0 the walker walks on, past x 6.6 within a second.
		g.barrier.hp = 0f;
		Game.Wait( 1f );
		Assert.Equal( Zombie.State.walk, walker.state );
		Assert.True( walker.transform.position.x > 6.6f );
	}
	
	[Fact]
	public void BossComesWithEscortsAndTheClearedDayShowsItsSummaryThenTheNextDayStarts(){
		ManagerGameplay g = Game.Start( "IsTutorialDone=1" );
		// Day 13 with dayLength 0 sends the boss wave as soon as the intro ends: the boss first,
		// with two escorts.
		g.mGeneral.day = 13;
		g.dayLength = 0f;
		Game.Wait( 10.1f );
		Assert.Equal( 3, g.zombieList.Count );
		Assert.True( g.zombieList[0].isBoss );
		
		g.bunkerMe.thumbCoin.GetComponent<ThumbCoin>().isObtained = 1;
		foreach( Zombie z in g.zombieList.ToList() ){
			// Killing all three with critical hits leaves eight drops: six from the boss, as in
			// CombatTests, and one from each escort.
			z.OnShot( 1e6f, 1f );
		}
		Assert.Equal( 8, g.goldList.Count );
		// The coin perk collects the drops after 2 s, so the summary's gold figure is read back
		// from goldCollectedToday.
		Game.Wait( 2.2f );
		Assert.True( Game.Shows( "\"Day 13 survived\\nKills: 3\\nHeadshots: 0\\nGold collected: " + g.mGeneral.goldCollectedToday ) );
		Assert.Equal( 13, PlayerPrefs.GetInt( "day", 0 ) );
		Assert.Equal( 3, PlayerPrefs.GetInt( "killRecord", 0 ) );
		Assert.True( g.isShowingAd );
		
		g.barrier.hp = 55f;
		// Next saves the barrier's 55 hp and begins day 14. The new day has a length of 88 s, a 10
		// s intro, kills back at 0 and a full magazine on the fire button.
		Game.Click( "button ButtonNext" );
		Assert.Equal( 55f, PlayerPrefs.GetFloat( "barrier", 0f ) );
		Assert.Equal( 14, g.mGeneral.day );
		Assert.Equal( 88f, g.dayLength );
		Assert.Equal( 10f, g.lengthGameStart );
		Assert.Equal( 0, g.mGeneral.kill );
		Assert.Equal( g.bunkerMe.gun.GetComponent<Gun>().magSize, g.inputGP.buttonFire.numRounds );
		Assert.True( g.isGameStarting );
	}
	
	[Fact]
	public void ZombiePastTheBarrierEndsTheGameAndItsPanelReloadsTheScene(){
		ManagerGameplay g = Game.Start( "IsTutorialDone=1" );
		Game.Wait( 10.1f );
		g.mGeneral.gold = 42;
		// A gone zombie's entry skips no one, and two zombies through in one frame end the game once.
		Object.Destroy( Game.Place( g, 0, 0f, 0f ).gameObject );
		Game.Wait( 0.02f );
		g.GenerateZombie();
		Zombie first = g.zombieList.Last();
		first.transform.position = new Vector3( 10.5f, 0f, 0f );
		Game.Place( g, 0, 0f, 1f );
		Game.Place( g, 0, 10.5f, 1f );
		int created = 0;
		System.Action<string> onCreate = adUnit => created++;
		// The handler counts ad creations only over the one frame in which first and the zombie at
		// x 10.5 are past the barrier.
		WP8CallBack.OnCreateAd += onCreate;
		Game.Wait( 0.02f );
		WP8CallBack.OnCreateAd -= onCreate;
		Assert.True( g.isGameOver );
		Assert.True( first == null );
		Assert.Equal( 1, created );
		Assert.True( g.isShowingAd );
		// Game over has written the gold of 42 to PlayerPrefs, and the reloaded scene reads it
		// back.
		Assert.Equal( 42, PlayerPrefs.GetInt( "gold", 0 ) );
		// 2.6 s later the scream plays and the game-over panel shows. Its Next reloads the scene,
		// so Manager finds a new ManagerGameplay.
		Game.Wait( 2.6f );
		Assert.True( g.audioScream.isPlaying );
		Assert.True( g.GMPanel.isShowing );
		
		Game.Click( "button ButtonNext" );
		ManagerGameplay reloaded = Game.Manager();
		Assert.NotSame( g, reloaded );
		Assert.False( reloaded.isGameOver );
		Assert.Equal( 42, reloaded.mGeneral.gold );
	}
	
	[Fact]
	public void RecordsAreKeptOnlyWhenBeaten(){
		// The share panel and a saved day record need a new record past day 4.
		ManagerGameplay g = Game.Start( "IsTutorialDone=1", "dayRecord=3" );
		// Day 4 does not beat the record of 3 in the way the panel needs, so the plain panel shows
		// and 3 stays saved.
		g.mGeneral.day = 4;
		g.OnGameOver();
		Game.Wait( 2.6f );
		Assert.True( g.GMPanel.isShowing );
		Assert.False( g.GOSPanel.isShowing );
		Assert.Equal( 3, PlayerPrefs.GetInt( "dayRecord", 0 ) );
		
		g = Game.Start( "IsTutorialDone=1", "dayRecord=5" );
		// Day 6 beats the record of 5, so the record panel shows instead and 6 is saved.
		g.mGeneral.day = 6;
		g.OnGameOver();
		Game.Wait( 2.6f );
		Assert.False( g.GMPanel.isShowing );
		Assert.True( Game.Shows( "New record: you reached day 6" ) );
		Assert.Equal( 6, PlayerPrefs.GetInt( "dayRecord", 0 ) );
		
		// The kill record adds up across days and is written only when it beats the saved one.
		g = Game.Start( "IsTutorialDone=1", "killRecord=100" );
		// killRecord is static, so it is set by hand. 0 plus 5 kills makes 5, below the saved 100,
		// so nothing is written; 100 plus 5 makes 105, which is written.
		ManagerGeneral.killRecord = 0;
		g.mGeneral.kill = 5;
		g.OnDayEnd();
		Assert.Equal( 100, PlayerPrefs.GetInt( "killRecord", 0 ) );
		ManagerGeneral.killRecord = 100;
		g.OnDayEnd();
		Assert.Equal( 105, PlayerPrefs.GetInt( "killRecord", 0 ) );
	}
}
