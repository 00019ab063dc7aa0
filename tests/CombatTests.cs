/*
 * Drives ManagerGameplay's hit detection and Zombie's damage handlers directly, on zombies that
 * Game.Place puts still on the field. The tests then check hp, kill and headshot counts, gold
 * drops and the effect objects that hits leave, counted by their clone names. Shots run level from
 * x 8 to x -8 at a chosen y, past a bullet object whose localScale the hit code sets. Each test
 * begins with its own Game.Start, so the scene, clock offset and random seed are fresh.
 */
using UnityEngine;
using Xunit;

public class CombatTests{
	/// <summary>
	/// The bullet is a scene object with a Bullet component, placed at (8, -1), where the usual
	/// shot line starts.
	/// </summary>
	static Transform Bullet(){
		Transform bullet = new GameObject( "bullet" ).AddComponent<Bullet>().transform;
		bullet.position = new Vector3( 8f, -1f, 0f );
		return bullet;
	}
	
	/// <summary>
	/// Every shot uses the bunker's own gun, and the hp traced below show 10 for a plain hit.
	/// isCritical is a float, 0 or 1 in these tests.
	/// </summary>
	static void Shoot( ManagerGameplay g, float y, bool isPiercing, float isCritical, bool isAIHeadShot, Transform bullet ){
		g.BulletZombieDetection( new Vector2( 8f, y ), new Vector2( -8f, y ), g.bunkerMe.gun.GetComponent<Gun>(), isPiercing, isCritical, isAIHeadShot, bullet );
	}
	
	[Fact]
	public void ShotHitsTheZombieNearestTheBunkerAndAMissMarksTheGround(){
		ManagerGameplay g = Game.Start();
		Zombie far = Game.Place( g, 0, 0f, 0f );
		Zombie near = Game.Place( g, 1, 3f, 0f );
		Transform bullet = Bullet();
		// Both zombies stand on the line, and near, at x 3, is closer to the shot's start at x 8.
		// Only near takes the plain 10, going from 50 to 40, while far keeps its 30.
		Shoot( g, -1f, false, 0f, false, bullet );
		Assert.Equal( 40f, near.hp );
		Assert.Equal( 30f, far.hp );
		Assert.Equal( 5.1f, bullet.localScale.x, 2 );
		Assert.Equal( 1, Game.Count( "bloodShootPref(Clone)" ) );
		Assert.Equal( 1, Game.Count( "bloodDropPref(Clone)" ) );
		
		// A critical body shot adds three times the damage and shows a label.
		Shoot( g, -1f, false, 1f, false, bullet );
		// A critical hit adds 3 × 10 to the 10, so 40 − 40 leaves 0. The label is drawn only in
		// OnGUI, which a Step runs after clearing GUI.frame, hence one frame of waiting before
		// Shows.
		Assert.Equal( 0f, near.hp );
		Game.Wait( 0.02f );
		Assert.True( Game.Shows( "\"Critical\"" ) );
		
		// At y 1.5 the line misses both zombies, so far stays at 30 and the shot leaves a
		// bullet-in-ground mark. The smoke count may be one or two.
		Shoot( g, 1.5f, false, 0f, false, bullet );
		Assert.Equal( 30f, far.hp );
		Assert.Equal( 1, Game.Count( "bulletInGroundPref(Clone)" ) );
		Assert.InRange( Game.Count( "smokePref(Clone)" ), 1, 2 );
	}
	
	[Fact]
	public void HeadshotLineShieldAndPiercingDecideWhatAShotHits(){
		ManagerGameplay g = Game.Start();
		Transform bullet = Bullet();
		Zombie z = Game.Place( g, 1, 0f, 0f );
		// z has 50 hp at y 0. A shot 0.05 below its y takes 20, from 50 to 30, while one 0.15
		// below takes the plain 10, to 20, so the line between them decides a head hit.
		Shoot( g, -0.05f, false, 0f, false, bullet );
		Assert.Equal( 30f, z.hp );
		Shoot( g, -0.15f, false, 0f, false, bullet );
		Assert.Equal( 20f, z.hp );
		// With isAIHeadShot set, the same low line still scores a headshot.
		Shoot( g, -0.15f, false, 0f, true, bullet );
		Assert.Equal( 1, g.mGeneral.headshot );
		
		// The shield alone takes the shot, and the bullet stops 0.5 short of it on the bunker's side.
		Zombie shielded = Game.Place( g, 3, 0f, -3f );
		shielded.hpShield = 80f;
		// The shield goes from 80 to 70 by a plain 10, and the body keeps its 40.
		Shoot( g, -4f, false, 0f, false, bullet );
		Assert.Equal( 40f, shielded.hp );
		Assert.Equal( 70f, shielded.hpShield );
		Assert.Equal( 7.76f, bullet.localScale.x, 2 );
		Assert.Equal( 1, Game.Count( "metalSplashPref(Clone)" ) );
		
		// A piercing shot hits every zombie on its line; its trail follows the zombie it hit.
		Zombie behind = Game.Place( g, 0, -3f, -3f );
		// A critical hit makes 40, so the shield goes from 70 to 30. Because the shot pierces, the
		// body takes half, from 40 to 20, and behind, with 30 hp, is gone a frame later.
		Shoot( g, -4f, true, 1f, false, bullet );
		Assert.Equal( 20f, shielded.hp );
		Assert.Equal( 30f, shielded.hpShield );
		// GetChild(7) is the eighth child of the zombie's transform, where the trail has to be
		// parented.
		Assert.NotNull( shielded.transform.GetChild( 7 ).GetComponent<BloodTrail>() );
		Game.Wait( 0.02f );
		Assert.True( behind == null );
		Assert.True( Game.Shows( "\"Critical\"" ) );
	}
	
	[Fact]
	public void ExplosionHitsEveryZombieWithinItsRadius(){
		ManagerGameplay g = Game.Start();
		Zombie inside = Game.Place( g, 1, 1f, 0f );
		Zombie outside = Game.Place( g, 1, 3f, 0f );
		// A radius of 2 around the origin takes in the zombie at distance 1 but not the one at 3.
		// The second explosion's 1000 damage kills inside alone, for one kill, and outside's
		// untouched 50 is kind 1's starting hp.
		g.ExplosionZombieDetection( new Vector2( 0f, 0f ), 10f, 2f );
		Assert.InRange( inside.hp, 37f, 43f );
		Assert.Equal( 50f, outside.hp );
		g.ExplosionZombieDetection( new Vector2( 0f, 0f ), 1000f, 2f );
		Assert.Equal( 1, g.mGeneral.kill );
		Assert.Equal( 50f, outside.hp );
	}
	
	[Fact]
	public void ZombiesDieByFallingByDisintegratingOrByLosingTheirHead(){
		ManagerGameplay g = Game.Start();
		Zombie faller = Game.Place( g, 0, -4f, 0f );
		Zombie dust = Game.Place( g, 0, -2f, 0f );
		Zombie headless = Game.Place( g, 0, 0f, 0f );
		// Two 100-damage hits, the first plain and the second critical, must leave faller in the
		// fall state with one kill counted at once.
		faller.OnShot( 100f, 0f );
		faller.OnShot( 100f, 1f );
		Assert.Equal( Zombie.State.fall, faller.state );
		Assert.Equal( 1, g.mGeneral.kill );
		
		// The torso is taken before the shot so that it can be checked after dust is gone: it
		// outlives its zombie.
		Transform torso = dust.bodyParts[0];
		dust.OnShot( 100f, 1f );
		Assert.InRange( g.goldList[g.goldList.Count - 1].GetComponent<GoldDrop>().amount, 4, 8 );
		// bodyParts[5] is the head. After OnHeadShot it has no parent, and the later check wants
		// it above y 0.2.
		Transform head = headless.bodyParts[5];
		headless.OnHeadShot( 100f );
		Assert.Null( head.parent );
		Assert.Equal( 1, g.mGeneral.headshot );
		Assert.InRange( g.goldList[g.goldList.Count - 1].GetComponent<GoldDrop>().amount, 3, 6 );
		
		// 0.1 s is five frames. That is enough for dust to be removed and for the count of flying
		// parts to reach 6.
		Game.Wait( 0.1f );
		Assert.True( dust == null );
		Assert.True( torso != null );
		Assert.Equal( 6, g.numFlyingBody );
		Assert.True( head.position.y > 0.2f );
		// The fallen zombie fades out over the last fifth of its 3 s, then goes.
		Game.Wait( 2.6f );
		// At this point 2.7 s have passed since faller fell, which is inside the fade from 2.4 s
		// to 3 s. 0.4 s more reach 3.1 s, when it is gone, and with dust and headless the kills
		// are 3.
		Assert.InRange( faller.bodyParts[0].GetComponent<SpriteRenderer>().color.a, 0.5f, 0.9f );
		Game.Wait( 0.4f );
		Assert.True( faller == null );
		Assert.Equal( 3, g.mGeneral.kill );
	}
	
	[Fact]
	public void ShieldsBossesAndBombsChangeWhatAKillingHitDoes(){
		ManagerGameplay g = Game.Start();
		// A shield halves body damage until its own hp runs out and it flies off.
		Zombie shielded = Game.Place( g, 3, 0f, 0f );
		shielded.hpShield = 15f;
		// With 15 shield hp the body takes half of 10, going from 40 to 35. A 20 shield hit
		// exceeds the 15 and removes the shield, so the next 10 lands whole, from 35 to 25.
		shielded.OnShot( 10f, 0f );
		Assert.Equal( 35f, shielded.hp );
		shielded.OnShieldShot( 20f );
		Assert.Null( shielded.shield );
		shielded.OnShot( 10f, 0f );
		Assert.Equal( 25f, shielded.hp );
		
		Zombie boss = Game.Place( g, 0, 2f, 0f );
		boss.isBoss = true;
		// The goldList is empty after Start, so the boss kill alone drops six gold.
		boss.OnShot( 1000f, 1f );
		Assert.Equal( 6, g.goldList.Count );
		
		// At most seven flying parts bleed at once.
		Game.Place( g, 0, 4f, 0f ).OnShot( 1000f, 1f );
		Assert.Equal( 7, g.numFlyingBody );
		
		// A bomb carrier that a shot disintegrates is gone before its bomb can go off.
		for( int i = 0; i < 30; i++ ){
			Zombie carrier = Game.Place( g, 2, -4f, 0f );
			carrier.isCarryingBomb = true;
			carrier.OnShot( 1000f, 1f );
		}
		Assert.Equal( 0, Game.Count( "explosionPref(Clone)" ) );
		
		Zombie bomb = Game.Place( g, 2, -2f, 0f );
		bomb.isCarryingBomb = true;
		// 1e6 hp keeps the 1-damage hits from killing it, so the loop ends only when a hit puts it
		// into disintegrate, within 200 hits. Exactly one explosion must follow.
		bomb.hp = 1e6f;
		for( int i = 0; i < 200 && bomb.state != Zombie.State.disintegrate; i++ ){
			bomb.OnShot( 1f, 0f );
		}
		Assert.Equal( 1, Game.Count( "explosionPref(Clone)" ) );
	}
	
	[Fact]
	public void GoldDropIsPaidOnceWithALabelAndCollectsItselfWithTheCoinPerk(){
		ManagerGameplay g = Game.Start();
		Game.Place( g, 0, 0f, 0f ).OnShot( 1000f, 1f );
		Game.Wait( 0.6f );
		// After 0.6 s the drop is the first goldList entry. A second collection at the same place
		// must pay nothing more.
		Transform drop = g.goldList[0];
		int amount = drop.GetComponent<GoldDrop>().amount;
		g.CheckGoldDropCollection( drop.position );
		g.CheckGoldDropCollection( drop.position );
		Assert.Equal( amount, g.mGeneral.gold );
		Assert.Equal( amount, g.mGeneral.goldCollectedToday );
		// The drop's removal and its +amount label and coin icon show only after a frame, so one
		// frame is stepped first.
		Game.Wait( 0.02f );
		Assert.True( drop == null );
		Assert.True( Game.Shows( "label  \"+" + amount ) );
		Assert.True( Game.Shows( "texture GoldCoin" ) );
		
		// With the coin perk a drop collects itself once it is 2 s old.
		g = Game.Start( "IsTutorialDone=1" );
		g.bunkerMe.thumbCoin.GetComponent<ThumbCoin>().isObtained = 1;
		Game.Wait( 10.1f );
		Game.Place( g, 0, 0f, 0f ).OnShot( 1000f, 1f );
		// 1.9 s after the kill no gold has come in; by 2.1 s the drop has collected itself.
		Game.Wait( 1.9f );
		Assert.Equal( 0, g.mGeneral.gold );
		Game.Wait( 0.2f );
		Assert.True( g.mGeneral.gold > 0 );
	}
}
