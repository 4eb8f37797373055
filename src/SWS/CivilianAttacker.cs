using UnityEngine;

namespace SWS
{
	/// <summary>
	/// Walks its path; at waypoint 3 or when Fire is called it stops, faces Target, kills it with
	/// one shot, then idles.
	/// </summary>
	public class CivilianAttacker : MonoBehaviour
	{
		public GameObject Target;
		public splineMove MoveScript;
		public MoveAnimator AnimatorMoveScript;
		public GameplayUIController _GameplayUI;
		public bool isDead;
		public int AttackPoint;
		public GameObject BulletPrfabe;
		public GameObject BulletInstantePoint;
		Animation _animation;
		public bool shoot;
		float timeofshootStart;
		public bool FireCall;
		// Use this for initialization
		void Start()
		{
			_GameplayUI = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameplayUIController>();	
			
			MoveScript = gameObject.GetComponent<splineMove>();
			AnimatorMoveScript = gameObject.GetComponent<MoveAnimator>();
			_animation = gameObject.GetComponent<Animation>();
		}
		
		// Update is called once per frame
		void Update()
		{
			
			// FireCall is never cleared, so once set the attacker stays in its firing state.
			if(MoveScript.currentPoint==3)
			FireCall = true;
			

			if(!FireCall && AnimatorMoveScript.speed>0)
				_animation.Play("Walk_Rifle");

			else if(FireCall){

				MoveScript.Stop();
			    transform.LookAt(Target.transform);

				// shoot latches so the kill, shot animation and bullet happen once.
				if(!shoot)
				{
					// realtimeSinceStartup ignores timeScale, so the 2-second wait before idling
					// also runs while paused.
					timeofshootStart = Time.realtimeSinceStartup;
					// The kill happens here, not on bullet hit; the bullet deals 0 damage.
					Target.SendMessage("Die", SendMessageOptions.DontRequireReceiver);

                    PlayerPrefs.SetString("SenderName", "Terrorist");

					_animation.Play("Shot_Rifle");
				
					BulletShoot();
				shoot = true;
				}
				else {

					if(Time.realtimeSinceStartup-timeofshootStart>2)					
						_animation.Play("Idle");
					
				}

			}		
			// Walk speed is forced every frame: 0 while paused, 1.5 otherwise, overriding values
			// set elsewhere.
			if (Time.timeScale == 0)
            {
                AnimatorMoveScript.speed = 0;
            }

            else if (Time.timeScale > 0)
            {
                AnimatorMoveScript.speed = 1.5f;
            }
		}

		public void BulletShoot()
		{
			// Instantiate the projectile at the position and rotation of the bullet spawn point
			GameObject clone;
			clone = Instantiate(BulletPrfabe, BulletInstantePoint.transform.position, BulletInstantePoint.transform.rotation) as GameObject;
			
			// if the clone doesn't have a Projectile script, add one
			if (!clone.GetComponent<Projectile>())
				clone.AddComponent("Projectile");
			
			// if the clone doesn't have a rigidbody component, add one
			if (!clone.rigidbody)
				clone.AddComponent("Rigidbody");
			
			// Turn off gravity for the clones rigidbody
			clone.rigidbody.useGravity = false;
			
			// Get the projectiles script of the clone
			Projectile projectileScript = clone.GetComponent<Projectile>();
			
			// Set the player target variable of the clone projectile
			projectileScript.playerTarget = Target;
			
			// Set the damage for the clone
			projectileScript.damage =0f;
			
			// Set the destruction time for the clone in seconds
			projectileScript.destructionTime = 0.5f;
			
			// Aim is turned to the target only when it is well above or below the muzzle; with the
			// muzzle at y 2, targets above 3 or below 1.
			if (Target.transform.position.y > clone.transform.position.y*1.5f || Target.transform.position.y*2 < clone.transform.position.y)
			{
				clone.transform.LookAt(Target.transform);
			}
			
			// Set the velocity of the clones rigidbody by multiplying its forward direction
			// by its projectile speed.
			clone.rigidbody.velocity = clone.transform.forward * 50;
			
		}
		public void Fire ()
		{
			FireCall = true;
			
		}
	}
}
