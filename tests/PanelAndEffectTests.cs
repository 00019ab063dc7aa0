/*
 * Checks the ad banner, the delete-data panel, the camera shake, artillery, the blood-trail pool,
 * the loading labels and ManagerLevelup.DarkenImage, each on a scene that Game.Start builds. Ad
 * calls are counted through WP8CallBack's events, and the handlers are taken off again before the
 * counts are asserted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelAndEffectTests{
	[Fact]
	public void AdShowsInTheFreeVersionOrATrialAndHidesAlways(){
		ManagerGameplay g = Game.Start();
		SpriteRenderer banner = g.mGeneral.adBanner.GetComponent<SpriteRenderer>();
		int created = 0, hidden = 0;
		System.Action<string> onCreate = adUnit => created++, onHide = adUnit => hidden++;
		WP8CallBack.OnCreateAd += onCreate;
		WP8CallBack.OnHideAd += onHide;
		// In the free version ShowAd enables the banner and HideAd disables it. When paid, ShowAd
		// leaves it hidden, but a trial shows it again. Only the two shows that enabled the banner
		// count as creations, and the one HideAd as the only hide.
		g.ShowAd();
		Assert.True( banner.enabled );
		g.HideAd();
		Assert.False( banner.enabled );
		g.mGeneral.isPaidVersion = true;
		g.ShowAd();
		Assert.False( banner.enabled );
		g.mGeneral.mLevelup.startGP.isInTrial = true;
		g.ShowAd();
		Assert.True( banner.enabled );
		WP8CallBack.OnCreateAd -= onCreate;
		WP8CallBack.OnHideAd -= onHide;
		Assert.Equal( 2, created );
		Assert.Equal( 1, hidden );
	}
	
	[Fact]
	public void DeletePanelCancelsOrDeletesTheSavedDataAndReloadsIntoTheTutorial(){
		ManagerGameplay g = Game.Start( "IsTutorialDone=1", "gold=9" );
		WarningDeletePanel panel = GameObject.Find( "WarningDeletePanel" ).GetComponent<WarningDeletePanel>();
		// After 0.1 s the panel shakes and its Next style has a pressed background. Cancel closes
		// it within 0.4 s, and the saved gold of 9 stays.
		panel.OnActivate();
		Game.Wait( 0.1f );
		Assert.True( panel.isShaking );
		Assert.NotNull( panel.styleNext.active.background );
		Game.Click( "button ButtonCancel" );
		Game.Wait( 0.4f );
		Assert.False( panel.isShowing );
		Assert.Equal( 9, PlayerPrefs.GetInt( "gold", 0 ) );
		
		panel.OnActivate();
		Game.Wait( 0.4f );
		// Confirm clears the saved data, so IsTutorialDone reads 0. The manager is still the same
		// and the loading sign shows; 0.42 s, or 21 frames, later the scene has reloaded into the
		// tutorial.
		Game.Click( "button ButtonConfirm" );
		Assert.Equal( 0, PlayerPrefs.GetInt( "IsTutorialDone", 0 ) );
		Assert.Same( g, Game.Manager() );
		Assert.True( GameObject.Find( "LoadingSign" ).GetComponent<SpriteRenderer>().enabled );
		Game.Wait( 0.42f );
		Assert.True( Game.Manager().isInTutorial );
	}
	
	[Fact]
	public void CameraShakesArtilleryDropsTrailsReturnToThePoolAndLoadingLabelsShow(){
		ManagerGameplay g = Game.Start();
		// The shake moves the camera off x 0 within 0.1 s and is over by 0.6 s.
		g.OnShakeCamera();
		Game.Wait( 0.1f );
		Assert.NotEqual( 0f, Camera.main.transform.position.x );
		Game.Wait( 0.5f );
		Assert.False( g.isCameraShaking );
		
		g.GenerateArtyFire( 3 );
		Assert.Equal( 3, Game.Count( "artyFallPref(Clone)" ) );
		
		// A trail is taken from bloodTrailList by activating one and is deactivated again within
		// 0.6 s.
		g.GenerateTrail( new Vector3( 1f, 2f, 0f ), 30f );
		Assert.Equal( 1, g.bloodTrailList.Count( t => t.gameObject.activeSelf ) );
		Game.Wait( 0.6f );
		Assert.Equal( 0, g.bloodTrailList.Count( t => t.gameObject.activeSelf ) );
		
		// With both reload flags set, one frame draws both loading labels.
		g.bunkerMe.isReloadingGrenade = true;
		g.bunkerMe.gun.GetComponent<Gun>().isReloadingMag = true;
		Game.Wait( 0.02f );
		Assert.True( Game.Shows( "\"Loading Grenades...\"" ) );
		Assert.True( Game.Shows( "\"Loading Rounds...\"" ) );
	}
	
	[Fact]
	public void DarkenImageKeepsAlphaAndAFullPoolGivesNoTrail(){
		Texture2D image = new Texture2D( 1, 1 );
		image.SetPixels( new[] { new Color( 0.5f, 1f, 0.25f, 0.7f ) } );
		// Each of r, g and b is multiplied by 0.8: 0.5 becomes 0.4, 1 becomes 0.8 and 0.25 becomes
		// 0.2, while alpha 0.7 is kept.
		Color dark = ManagerLevelup.DarkenImage( image, 0.8f ).GetPixels()[0];
		Assert.Equal( new[] { 0.4f, 0.8f, 0.2f, 0.7f }, new[] { dark.r, dark.g, dark.b, dark.a } );
		
		ManagerGameplay g = Game.Start();
		// A hundred trails fill the pool, so the 101st, at x 5, finds no free trail and is not
		// placed.
		for( int i = 0; i < 100; i++ ){
			g.GenerateTrail( new Vector3( 0f, 0f, 0f ), 0f );
		}
		g.GenerateTrail( new Vector3( 5f, 0f, 0f ), 0f );
		Assert.Equal( 100, g.bloodTrailList.Count( t => t.gameObject.activeSelf ) );
		Assert.DoesNotContain( g.bloodTrailList, t => t.position.x == 5f );
	}
}
