/*
 * Moves a civilian along its spline path based on how near the lion is. Each frame the civilian
 * idles in place while the lion is more than 5 units away and no shot has been fired. It runs
 * along the path once the lion comes closer or the gameplay UI reports firing, and it stays halted
 * once CivilianHealth marks it dead.
 */
using UnityEngine;

namespace SWS
{
	public class CivilianAI : MonoBehaviour
	{
		
		private 	splineMove 			_SplineMoveScript;
		private     MoveAnimator      	_AnimtorMove;
		private 	Animation				_CivlianAnimtion;
		public      GameObject				Lion;
        private     float               AttackDistance;
		private 	CivilianHealth		_civilianHealth;
		private 	GameplayUIController _GameplayUI;
		
		
		
		// Use this for initialization
		void Start ()
		{
			
			
			 _SplineMoveScript = gameObject.GetComponent<splineMove>();
             _AnimtorMove = gameObject.GetComponent<MoveAnimator>();
			_CivlianAnimtion = gameObject.GetComponent<Animation>();
			_civilianHealth = gameObject.GetComponent<CivilianHealth>();

			// The scene must contain an object tagged GameController that carries a
			// GameplayUIController, whose Fire flag also starts the flight.
			_GameplayUI = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameplayUIController>();
			
			_SplineMoveScript.Pause();
			
		}

		// Update is called once per frame
		void Update ()
		{
            AttackDistance = Vector3.Distance(transform.position,Lion.transform.position);
            // At exactly 5 units with no firing, or while time is paused, neither of the first two
            // branches matches, so the path and the animation keep their last state.
            if(AttackDistance>5 && !_civilianHealth.dead && Time.timeScale>0 && !_GameplayUI.Fire)
			{
                _CivlianAnimtion.Play("maleIdle");
                _SplineMoveScript.Pause();
			}
			
            else if((AttackDistance < 5 && !_civilianHealth.dead &&Time.timeScale>0) || (_GameplayUI.Fire && !_civilianHealth.dead && Time.timeScale>0))
			{
				_SplineMoveScript.Resume();
				_CivlianAnimtion.Play("maleRun");
			}
			
			else if(_civilianHealth.dead)
			{
					
					_SplineMoveScript.Pause();
			}
		}
	}
}
