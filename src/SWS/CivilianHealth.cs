/*
 * Handles a civilian's death and reactions, which other scripts trigger by sending Die, Sit,
 * MoveResume or Run as messages. Die stops the path, turns the civilian toward the lion, and plays
 * the death animation and sound. One second later it shows the blood object and sends LevelFail to
 * the gameplay UI. The public dead flag is what the civilian AI polls to stop moving.
 */
using UnityEngine;
namespace SWS
{
	public class CivilianHealth : MonoBehaviour
	{
		public				splineMove					_MoveScript;	
		public 				bool						dead;
		public          	bool						BloodTextueenabled;
		public 				GameObject					BloodTexture;
        public              Transform                   Lion;
		private 			AudioSource					_civilianAudio;
		public 				AudioClip					_CrySoundClip;
		public 		 		AudioClip					_deathClip;
		public 		 		GameObject					GamePlayUI;
		
		// Use this for initialization
		void Start()
		{
			_MoveScript = gameObject.GetComponent<splineMove>();
			_civilianAudio = gameObject.GetComponent<AudioSource>();
		}
		
		// Update is called once per frame
		void Update()
		{
	
		}
		public void Die()
		{
			
			dead = true; 
			_MoveScript.Pause();	
            transform.LookAt(Lion);
            animation.Play("maleDeath01");
            _civilianAudio.clip = _deathClip;
            _civilianAudio.loop = false;
             
					// A Sound pref of 1 plays the clip only while time runs and nothing is already
					// playing, and 0 or a pause stops it. Any other stored value leaves the audio
					// as it is.
					if(!_civilianAudio.isPlaying && Time.timeScale>0 && PlayerPrefs.GetInt("Sound")==1)
                    {
					_civilianAudio.Play();
                    }
                    else if(PlayerPrefs.GetInt("Sound")==0 || Time.timeScale<=0)
                    {
                        _civilianAudio.Stop();
                    }
			
			animation["maleDeath01"].wrapMode = WrapMode.Once;
			// The flag keeps repeated Die messages from scheduling the blood and LevelFail more
			// than once.
			if(!BloodTextueenabled)
			{
				BloodTextueenabled=true;
			bloodShed(); 
			}	
		}
		
		public void bloodShed()
		{
			// BloodTextur runs one second after this call, so the fail message comes after the
			// death animation has started.
			Invoke("BloodTextur",1f);
		}
		
		public void BloodTextur()
		{
			BloodTexture.SetActive(true);
			GamePlayUI.SendMessage("LevelFail",SendMessageOptions.DontRequireReceiver) ; 	
			
		}
		
		public void Sit()
		{
			animation.Play("crouch");
			animation["crouch"].wrapMode = WrapMode.Once;
    	// Unlike the death clip, the cry clip is set to loop, so it keeps repeating once started.
    	_civilianAudio.clip = _CrySoundClip;
    	_civilianAudio.loop = true;
    	if(!_civilianAudio.isPlaying && Time.timeScale>0 && PlayerPrefs.GetInt("Sound")==1)
        {
    		_civilianAudio.Play();
        }

		
		}
		
		/// <summary>
		/// Sent by a gunman: the civilian goes on along its path.
		/// </summary>
		public void MoveResume()
		{
			_MoveScript.Resume();
		}
		
		public void Run()
		{
			animation.Play("maleRun");
			animation["maleRun"].wrapMode = WrapMode.Once;

			
		}
	}
}
