/*
 * Drives one zombie enemy through a walk, attack, fall or disintegrate state machine and pays out
 * gold when it dies. Update acts on the current state: walk translates it until it reaches the
 * barrier, and attack drains barrier hp each frame. OnChangeState plays the matching animation and
 * schedules or performs destruction. Damage arrives through OnShot, OnHeadShot and OnShieldShot,
 * which update hp and kill counters on the shared ManagerGameplay and spawn GoldDrop objects into
 * its goldList. Death effects detach entries of bodyParts by PartName index and launch them with
 * BodyPart.OnFly.
 */
using UnityEngine;
using System.Collections.Generic;

public class Zombie : MonoBehaviour {
	/// <summary>
	/// fall plays the fallback clip and fades the parts before destruction after dieLength;
	/// disintegrate scatters the parts and destroys the object at once.
	/// </summary>
	public enum State{
		walk,
		attack,
		fall, 
		disintegrate
	};
	
	/// <summary>
	/// Each value is used as an index into bodyParts, so the list must be filled in this order.
	/// </summary>
	public enum PartName{
		torso,
		armUpperL,
		armUpperR,
		legUpperL,
		legUpperR,
		head,
	};
	
	public List<Transform> bodyParts;
	
	public Transform shield;
	
	public float speed;
	public float height;
	/// <summary>
	/// Body shots subtract damage, halved while a shield is attached; head shots subtract twice the
	/// damage, cut to 0.3 first if shielded. Death comes at hp &lt;= 0.
	/// </summary>
	public float hp;
	public float damage;
	
	/// <summary>
	/// Only OnShieldShot reduces this; at &lt;= 0 the shield is knocked off.
	/// </summary>
	public float hpShield;
	
	public float t0Die;
	public float dieLength;
	
	public bool isDying;
	public bool isCarryingBomb;
	public bool isBoss;
	public bool isCarryingShield;
	
	public ManagerGameplay mGameplay;
	public State state;
	public PartName Parts;
	
	void Awake(){
		state = State.walk;
		
		// Body clips share layer 1 and the hit clip uses layer 2, so the hit reaction plays over
		// walking or attacking without stopping it.
		animation[ "zombie_attack" ].layer = 1;
		animation[ "zombie_walk" ].layer = 1;
		animation[ "zombie_fallback" ].layer = 1;
		
		animation[ "zombie_shot" ].layer = 2;
		
		// Every clip is set to half speed here; Start later sets the hit clip to 2, and Start runs
		// after Awake, so that value wins.
		foreach( AnimationState state in animation ){
			state.speed = 0.5f;
		}
		
		damage = 1f;
		
		isDying = false;
		isCarryingBomb = false;
		isCarryingShield = false;
		isBoss = false;
		
		dieLength = 3f;
		
		GameObject g = GameObject.Find( "ManagerGameplay" );
		mGameplay = g.GetComponent<ManagerGameplay>();
	}
	
	void Start(){
		animation[ "zombie_shot" ].speed = 2f;
	}
	
	void Update(){
		switch( state ){
		case State.attack:
			// With damage 1, the barrier loses 1 hp per second per attacking zombie until its hp
			// reaches 0, and then the zombie walks again.
			if( mGameplay.barrier.hp <= 0f ){
				OnChangeState( State.walk );
			}
			else{
				mGameplay.barrier.TakeDamage( damage * Time.deltaTime );
			}
			break;
		case State.walk:
			// Contact means x lies strictly between barrier.x − width and barrier.x while barrier
			// hp is above 0.1.
			if( transform.position.x > mGameplay.barrier.transform.position.x - mGameplay.barrier.width &&
					transform.position.x < mGameplay.barrier.transform.position.x && mGameplay.barrier.hp > 0.1f ){
				if( !isCarryingBomb ){
					OnChangeState( State.attack );
				}
				else{
					// OnExplode switches to disintegrate, so the 20–30 hit lands only once;
					// Destroy(gameObject) is deferred to the end of the frame, so the next line
					// still runs.
					OnExplode();
					mGameplay.barrier.TakeDamage( Random.Range(20f, 30f) );
				}
			}
			else{
				// Moves along local x by speed units per second.
				transform.Translate( new Vector3( 
					speed * Time.deltaTime, 0f, 0f
				) );
			}
			
			break;
		case State.fall:
			// Parts fade over the last 20% of dieLength: with dieLength 3, from 2.4 s to 3 s,
			// alpha = cos(u·π/2) for u from 0 to 1. At 2.7 s, u = 0.5 and alpha ≈ 0.71.
			if( Time.time - t0Die > dieLength * 0.8f ){
				foreach( Transform part in bodyParts ){
					if( part != null ){
						BodyPart g = part.GetComponent<BodyPart>();
						float alpha = Mathf.Sin( ( Time.time - t0Die - dieLength * 0.8f ) / ( dieLength * 0.2f ) * Mathf.PI / 2f + Mathf.PI / 2f );
						g.sr.color = new Color( g.sr.color.r, g.sr.color.g, g.sr.color.b, alpha );
					}
				}
			}
			
			break;
		default:
			break;
		}	
	}
	
	public void OnChangeState( State newState ){
		// State is assigned before the switch; the assignments inside the cases repeat the same
		// value.
		state = newState;
		
		switch( newState ){
			case State.attack:
				animation.Play( "zombie_attack" );
				break;
			case State.fall:
				state = State.fall;
				animation.Play( "zombie_fallback" );
				// Destroy runs after dieLength, when the alpha fade in Update reaches 0.
				Invoke( "Destroy", dieLength );
				t0Die = Time.time;
				isDying = true;
				break;
			case State.disintegrate:
				state = State.disintegrate;
				OnDisintegrate();
				Destroy();
				break;
			case State.walk:
				state = State.walk;
				animation.Play( "zombie_walk" );
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// isDisintegrating is a float flag and counts only when exactly 1f.
	/// </summary>
	public void OnShot( float damage, float isDisintegrating ){
		if( state != State.fall ){
			animation.Play( "zombie_shot" );
			
			if( shield != null ){
				damage *= 0.5f;
			}
			
			hp -= damage;
			
			if( hp <= 0f ){
				if( isDisintegrating == 1f ){
					OnChangeState( State.disintegrate );
				}
				else{
					OnChangeState( State.fall );
				}
				
				mGameplay.mGeneral.kill++;
				
				// Gold drops 70% of the time, and always on disintegration. Integer Random.Range
				// excludes its max, so disintegration gives 4–8 and a normal kill 1–3.
				if( Random.Range( 0f, 1f ) < 0.7f || isDisintegrating == 1f ){
					Transform goldDrop = Instantiate( mGameplay.goldDropPref ) as Transform;
					
					if( isDisintegrating == 1f ){
						goldDrop.GetComponent<GoldDrop>().amount = Random.Range( 4, 9 );
					}
					else{
						goldDrop.GetComponent<GoldDrop>().amount = Random.Range( 1, 4 );
					}
					
					// Size grows 10% per gold unit: amount 3 gives 1.3 × originalSize.
					goldDrop.GetComponent<GoldDrop>().originalSize += goldDrop.GetComponent<GoldDrop>().amount * 0.1f * goldDrop.GetComponent<GoldDrop>().originalSize;
				
					goldDrop.position = new Vector3( transform.position.x, transform.position.y - 0.6f, -0.5f ) ;
					goldDrop.GetComponent<GoldDrop>().OnAppear( 0.5f, 1f, 0.5f );
					mGameplay.goldList.Add( goldDrop );
				}
				
				// Bosses add five more piles of 1–6, scattered ±0.9 in x and ±0.6 in y around the
				// drop point.
				if( isBoss ){
					for( int i = 0; i < 5; i++ ){
						Transform goldDrop = Instantiate( mGameplay.goldDropPref ) as Transform;
						goldDrop.GetComponent<GoldDrop>().amount = Random.Range( 1, 7 );
						goldDrop.GetComponent<GoldDrop>().originalSize += goldDrop.GetComponent<GoldDrop>().amount * 0.1f * goldDrop.GetComponent<GoldDrop>().originalSize;
						goldDrop.position = new Vector3( 
							transform.position.x + Random.Range( -0.9f, 0.9f ), 
							transform.position.y - 0.6f + Random.Range( -0.6f, 0.6f ),
							-0.5f 
						);
						goldDrop.GetComponent<GoldDrop>().OnAppear( 0.5f, 1f, 0.5f );
						mGameplay.goldList.Add( goldDrop );
					}
				}
			}
			
			// A bomb carrier has a 10% chance to explode on any hit, dead or alive, unless this hit
			// has already disintegrated it.
			if( isCarryingBomb && state != State.disintegrate && Random.Range( 0f, 1f ) < 0.1f ){
				OnExplode();
			}
		}
	}
	
	public void OnHeadShot( float damage ){
		if( state != State.fall ){
			if( shield != null ){
				damage *= 0.3f;
			}
			
			// For example, 10 damage removes 20 hp, or 6 hp if shielded (10·0.3·2).
			hp -= 2f * damage;
			
			if( hp <= 0f ){
			
				// A lethal headshot always means the fall state and one guaranteed drop of 3–6
				// gold.
				OnHeadBlownOff();
			
				mGameplay.mGeneral.kill++;
				mGameplay.mGeneral.headshot++;
				
				Transform goldDrop = Instantiate( mGameplay.goldDropPref ) as Transform;
				
				goldDrop.position = new Vector3( transform.position.x, transform.position.y - 0.6f, -0.5f ) ;
				goldDrop.GetComponent<GoldDrop>().amount = Random.Range( 3, 7 );
				goldDrop.GetComponent<GoldDrop>().originalSize += goldDrop.GetComponent<GoldDrop>().amount * 0.1f * goldDrop.GetComponent<GoldDrop>().originalSize;
				goldDrop.GetComponent<GoldDrop>().OnAppear( 0.5f, 1f, 0.3f );
				mGameplay.goldList.Add( goldDrop );
				
				if( isBoss ){
					for( int i = 0; i < 5; i++ ){
						Transform goldDrop2 = Instantiate( mGameplay.goldDropPref ) as Transform;
						goldDrop2.GetComponent<GoldDrop>().amount = Random.Range( 1, 7 );
						goldDrop2.GetComponent<GoldDrop>().originalSize += goldDrop2.GetComponent<GoldDrop>().amount * 0.1f * goldDrop2.GetComponent<GoldDrop>().originalSize;
						goldDrop2.position = new Vector3( 
							transform.position.x + Random.Range( -0.9f, 0.9f ), 
							transform.position.y - 0.6f + Random.Range( -0.6f, 0.6f ),
							-0.5f 
						);
						goldDrop2.GetComponent<GoldDrop>().OnAppear( 0.5f, 1f, 0.5f );
						mGameplay.goldList.Add( goldDrop2 );
					}
				}
			}
			else{
				// The hit clip plays only if the zombie survives.
				animation.Play( "zombie_shot" );
			}
		}
		
	}
	
	public void OnHeadBlownOff(){
		// bodyParts must keep PartName order.
		bodyParts[(int)PartName.head].parent = null;
		// The head is unparented first so that its flight is independent of the falling body.
		bodyParts[(int)PartName.head].GetComponent<BodyPart>().OnFly(
  		Random.Range( 3f, 5f ) ,
			Random.Range( 120f, 160f ), 
			Random.Range( 280f, 580f ), 
			transform.position.y - height * 0.5f,
			true 
		);
		
		OnFall();	
	}
	
	public void OnShieldShot( float damage ){
		// Once the shield is cleared, later shield shots do nothing and body and head shots lose
		// their damage reduction.
		if( shield != null ){
			hpShield -= damage;
			
			if( hpShield <= 0f ){
				shield.parent = null;
				shield.GetComponent<BodyPart>().OnFly(
	  		  		Random.Range( 2f, 3f ) ,
					Random.Range( 60f, 120f ), 
					Random.Range( -80f, 80f ), 
					transform.position.y - height * 0.5f,
					true 
				);
				shield = null;
			}
		}
		
	}
	
	public void OnFall(){
		OnChangeState( State.fall );
	}
	
	public void OnExplode(){
		Transform explosion = Instantiate( mGameplay.explosionPref ) as Transform;
		
		explosion.transform.position = transform.position;
		
		// The explosion copies the zombie's position before the object is destroyed by the
		// disintegrate state.
		OnChangeState( State.disintegrate );
	}
	
	public void OnDisintegrate(){
		foreach( Transform part in bodyParts){
			part.parent = null;
			float angle = Random.Range( 20f, 160f );
			
			// Only parts launched while ManagerGameplay counts fewer than 7 flying bodies get true
			// as the last OnFly argument and are counted through AddNumFlyingBody.
			if( mGameplay.numFlyingBody < 7 ){
				// |angle−90|/(angle−90) gives the sign of the offset: angle 45 yields −1, so that
				// part's third argument is negative; above 90 it is positive.
				part.GetComponent<BodyPart>().OnFly(
					Random.Range( 2f, 5f ) ,
					angle,
					Random.Range( 100f, 560f ) * Mathf.Abs( angle - 90f ) / ( angle - 90f ),
					transform.position.y - height * 0.5f,
					true
				);
				
				mGameplay.AddNumFlyingBody();
			}
			else{
				part.GetComponent<BodyPart>().OnFly(
					Random.Range( 2f, 5f ) ,
					angle,
					Random.Range( 100f, 560f ) * Mathf.Abs( angle - 90f ) / ( angle - 90f ),
					transform.position.y - height * 0.5f,
					false
				);
			}
			
			
		}
		
		// The torso is launched again with a tighter, near-vertical spread.
		bodyParts[(int)PartName.torso].GetComponent<BodyPart>().OnFly(
			Random.Range( 2f, 3f ) ,
			Random.Range( 60f, 120f ), 
			Random.Range( -80f, 80f ), 
			transform.position.y - height * 0.5f,
			true
		);
	}
	
	/// <summary>
	/// Smoke appears offset (−0.4, +0.3) from the torso and 0.1 in front of the zombie in z.
	/// </summary>
	public void GenerateSmoke(){
		Transform smoke = Instantiate( mGameplay.smokePref ) as Transform;
		
				
		smoke.position = new Vector3 (
			bodyParts[(int)PartName.torso].position.x - 0.4f, 
			bodyParts[(int)PartName.torso].position.y + 0.3f,
			transform.position.z - 0.1f
		);
	}
	
	public void InvokeGenerateSmoke(){
		// Spawns smoke every 0.2 s, starting after 0.2 s, until the component is destroyed.
		InvokeRepeating( "GenerateSmoke", 0.2f, 0.2f );
	}
	
	/// <summary>
	/// Invoke calls this method by name; the inner call passes an argument, so it resolves to
	/// Object.Destroy, not to itself.
	/// </summary>
	public void Destroy(){
		Destroy( gameObject );
	}

}
