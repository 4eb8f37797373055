/*
 * Runs a lion that waits, then charges along its spline path toward a civilian, then attacks and
 * eats it. With an empty Lions list, the lion starts after DelayDuration seconds. Otherwise it
 * stays paused until a listed lion reports Dead through its public LionLifetstate, and it starts
 * WaitforotherLion seconds after that. Within 2.1 units of the prey, it kills the prey and runs a
 * timed chain of Invoke calls: a jump attack, two bites, then repeating roars. DamageManager's
 * dead flag switches it to its own Dead state, which other lions may in turn be waiting on.
 */
using UnityEngine;


namespace SWS
{
	public class Lion_AI : MonoBehaviour 
	{
		private splineMove        _SplineMoveScript; 
		private MoveAnimator      _AnimtorMove;
		private Animation         _LionAnimtion;
		private DamageManager     _HealthScript;
		
		public GameObject [] Lions;
		public bool Run,Attack;
		public float attackInterval;
		public GameObject head;
		public GameObject _CivilPrey;
        public GameObject looKAtTarget;
        bool rotate;

		public float DelayDuration;
        public float WaitforotherLion;
        private float TimeToRun;
		private bool dead;
		private int attack = 1;
		private int eat = 2;
		public LionStae LionLifetstate;
        private bool wait;
        private bool Lionrun;
        private AudioSource LionAudio;
        private AudioClip _deathClip;
        public AudioClip _Attackclip;
		// Use this for initialization
		
		
		void Start () 
		{
			
           _SplineMoveScript = gameObject.GetComponent<splineMove>();
           _AnimtorMove = gameObject.GetComponent<MoveAnimator>();
           _LionAnimtion = gameObject.GetComponent<Animation>();
			_HealthScript = gameObject.GetComponent<DamageManager>();
			_SplineMoveScript.Pause();				
           LionAudio = gameObject.GetComponent<AudioSource>();

		}
		
		void FixedUpdate()
		{
            if (rotate)
            {
                // Lerp's blend factor is Time.time times 0.05, which Lerp clamps to 1. From 20 s
                // after start, each step therefore turns the lion fully to the target's rotation.
                transform.rotation = Quaternion.Lerp(transform.rotation, looKAtTarget.transform.rotation, Time.time * .05f);
            }

            // rotate is cleared after one fixed step, so each Eat call yields a single turn step.
            rotate = false;
		}
		// Update is called once per frame
		void Update () 
		{
            
			if(Lions.Length!=0)
			{
				foreach(GameObject item in Lions)
				{
					foreach(Lion_AI other in item.GetComponents<Lion_AI>())
					{
						// The body below runs once for each Lion_AI on the listed objects whose
						// state is Dead.
						if(other.LionLifetstate==LionStae.Dead)
						{
                            if (wait == false)
                            {
                                Debug.Log("Code in Wait");
                                wait = true;
                                // wait stays set, so RunNow is scheduled only once even though the
                                // dead lion is seen again every frame.
                                RunNow();
                               
                                
                            }
                            // Lionrun turns true only after the WaitforotherLion delay, and the
                            // path stays paused until then.
                            if (Lionrun == true && Time.timeScale > 0 && _HealthScript.dead==false && !Attack)
							{
								
								_SplineMoveScript.Resume();
								
							}
							else if (Lionrun == false)
							{
								
								_SplineMoveScript.Pause();
								
							}
							float distance = Vector3.Distance(transform.position,_CivilPrey.transform.position);
							
							// The run animation plays while the path moves and the roar while it
							// is stopped. Both need a time scale of exactly 1, so neither changes
							// during a pause or slow motion.
							if(distance > 2.1f && Time.timeScale==1 && _AnimtorMove.speed!=0 && _HealthScript.dead==false)
							{
								_LionAnimtion.Play("run");
								LionLifetstate = LionStae.Running;
								
							}
							
							else if(distance > 2.1f && Time.timeScale==1 && _AnimtorMove.speed==0 && _HealthScript.dead==false && !Attack)
							{
								
								_LionAnimtion.Play("roar");
								
							}
							
							else if(distance <= 2.1f && Time.timeScale==1 && _HealthScript.dead==false)
							{
								// Attack is set once, so AttackMethod and its Invoke chain start
								// only once. After that, the return ends Update for the frame.
								if(!Attack)
								{
									AttackMethod();
									
									Attack=true;
								}
                                else if(Attack)return;
							}
							
                            else if (_HealthScript.dead && !dead)
							{
								
								// The dead flag guards this block, so Stop, the death animation
								// and the kinematic head are applied only once.
								dead = true;
								_SplineMoveScript.Stop();
								// Dead is the state that other lions' loops wait on before they
								// start running.
								LionLifetstate = LionStae.Dead;
								_LionAnimtion.Play("death");
								_LionAnimtion["death"].wrapMode = WrapMode.Once;
								head.GetComponent<Rigidbody>().isKinematic = true;
								
								
							}
						}
						
						// Once a listed lion is dead (wait), a live one no longer holds this lion back.
						else if (!wait)
						{
							
							_SplineMoveScript.Pause();
							
						}
						
					}
				}
			}
			
			else if(Lions.Length==0)
			{
				
				
				
				// DelayDuration is consumed as a countdown. For example, a value of 3 starts the
				// lion after about 3 s of unpaused play.
				if(DelayDuration>0f && Time.timeScale>0)
				{
					
					DelayDuration-=Time.deltaTime;
					
				}
				
				if(DelayDuration<=0f && Time.timeScale>0 && _HealthScript.dead==false && !Attack)
				{
					
					_SplineMoveScript.Resume();
					
				}
				else if (DelayDuration>0f)
				{
					
					_SplineMoveScript.Pause();
					
				}
				float distance = Vector3.Distance(transform.position,_CivilPrey.transform.position);
				
				if(distance > 2.1f && Time.timeScale==1 && _AnimtorMove.speed!=0 && _HealthScript.dead==false)
				{
					_LionAnimtion.Play("run");
					LionLifetstate = LionStae.Running;
					
				}
				
				else if(distance > 2.1f && Time.timeScale==1 && _AnimtorMove.speed==0 && _HealthScript.dead==false && !Attack)
				{
					
					_LionAnimtion.Play("roar");
					
				}
				
				else if(distance <= 2.1f && Time.timeScale==1 && _HealthScript.dead==false)
				{
					if(!Attack)
					{
						AttackMethod();
						
						Attack=true;
					}
                    else if (Attack) return;
				}

				else if (_HealthScript.dead && !dead)
				{
					
					dead = true;
					_SplineMoveScript.Stop();
					LionLifetstate = LionStae.Dead;
					_LionAnimtion.Play("death");
					_LionAnimtion["death"].wrapMode = WrapMode.Once;
					head.GetComponent<Rigidbody>().isKinematic = true;
					
					
				}
			}
			
			
		}
		public void AttackMethod()
		{
			
			// The prey dies as the attack starts.
			_CivilPrey.SendMessage("Die", SendMessageOptions.DontRequireReceiver);
			// JumpAttack first runs 1 s after the kill and then every second.
			InvokeRepeating("JumpAttack",1f,1f);
			
		}
		
		public void JumpAttack()
		{
			// Timeline from the kill: at 1 s the jump attack plays and attack drops to 0. At 2 s
			// Eat is scheduled every 0.9 s. At 2.9 s Eat cancels JumpAttack and bites, and it
			// bites again at 3.8 s. At 4.7 s it cancels itself and starts roars, which repeat
			// every 0.9 s from 5.6 s.
			if (attack > 0) 
			{
				
				_LionAnimtion.Play("jumpAttack");
                if (PlayerPrefs.GetInt("Sound") == 1 && Time.timeScale > 0)
                {

                    LionAudio.clip = _Attackclip;
                    if (!LionAudio.isPlaying)
                    {
                        LionAudio.Play();
                    }
                }
				attack-=1;
				
			}
			else 
			{
				InvokeRepeating("Eat",.9f,.9f);	
			}
		}
		
		public void Eat()
		{
            
			if(eat>0)
			{
                rotate = true;
				// Cancelling here stops JumpAttack from scheduling another Eat repeat on its next
				// tick.
				CancelInvoke("JumpAttack");
				_LionAnimtion.Play("bite");
				eat-=1;
				
			}
			else 
			{
				CancelInvoke("Eat");
				InvokeRepeating("Raor",.9f,.9f);
				
			}
		}
		
		public void Raor()
		{
            CancelInvoke("JumpAttack");
			_LionAnimtion.Play("roar");
			
		}
        public void RunNow()
        {
            // LionRunNow runs WaitforotherLion seconds after this call.
            Invoke("LionRunNow", WaitforotherLion);


        }
        public void LionRunNow()
        {
            Debug.Log("Lion run Method is CaLLED");
            Lionrun = true;
            LionAudio.clip = _Attackclip;
            // This plays whenever the Sound pref is 1. Unlike JumpAttack, it does not check for a
            // pause.
            if (PlayerPrefs.GetInt("Sound") == 1)
                LionAudio.Play();



        }
		
		/// <summary>
		/// Idle is the default value until the lion first runs.
		/// </summary>
		public enum LionStae { Idle, Running, Dead }
		
		
	}
}
