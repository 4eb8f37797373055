using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Runs its path, shoots Target once at CivilinShootPoint and tells Femail_target to resume,
    /// then fires at PlayerTarget every shootInterval seconds from PlayerShoot_point on.
    /// </summary>
    public class CivilianAttackerL8 : MonoBehaviour
    {
        public GameObject Target;
        public GameObject PlayerTarget;
        public GameObject Femail_target;
        public splineMove MoveScript;
        public MoveAnimator AnimatorMoveScript;
        public GameplayUIController _GameplayUI;

        public GameObject BulletPrfabe;
        public GameObject BulletInstantePoint;
        Animation _animation;
        public bool shoot;
       
        public bool FireCall;
        public int CivilinShootPoint;
 		public bool civilShoot;
        public int PlayerShoot_point;
        float timeofshootStart;
        public float shootInterval;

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
            // The shot at Target needs the path point reached and speed exactly 0; civilShoot
            // keeps it to once.
            if (MoveScript.currentPoint == CivilinShootPoint && AnimatorMoveScript.speed == 0&&!civilShoot)
            {

                civilShoot = true;
                transform.LookAt(Target.transform);
                animation.Play("Shot_Rifle");

                Target.SendMessage("Die", SendMessageOptions.DontRequireReceiver);

                Femail_target.SendMessage("MoveResume", SendMessageOptions.DontRequireReceiver);
                
                BulletShoot(Target);
            }
            else if (MoveScript.currentPoint == PlayerShoot_point)
                FireCall = true;

            if (!FireCall && AnimatorMoveScript.speed > 0)
                _animation.Play("Run_Rifle");

            else if (FireCall)
            {

                // The body and the bullets aim at PlayerTarget.
                transform.LookAt(PlayerTarget.transform);

                 if(!shoot)
                {
                    shoot = true;
                    timeofshootStart = Time.time;

                    animation.Play("Shot_Rifle");
                    BulletShoot(PlayerTarget);
                }
                else
                {
                    // Clearing shoot re-arms the next shot; game time holds the interval while
                    // paused, e.g. a 1.5 gives a shot about every 1.5 s of play.
                    if (Time.time - timeofshootStart > shootInterval)
                    {
                        shoot = false;
                    }
                }
            }
            // Walk speed is forced every frame: 0 while paused, 1.5 otherwise.
            if (Time.timeScale == 0)
            {
                AnimatorMoveScript.speed = 0;
            }

            else if (Time.timeScale > 0)
            {
                AnimatorMoveScript.speed = 1.5f;
            }
        }
        public void BulletShoot(GameObject aim)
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
            projectileScript.playerTarget = aim;

            // Set the damage for the clone
            projectileScript.damage = 0f;

            // Set the destruction time for the clone in seconds
            projectileScript.destructionTime = 0.5f;

            if (aim.transform.position.y > clone.transform.position.y * 1.5f || aim.transform.position.y * 2 < clone.transform.position.y)
            {
                clone.transform.LookAt(aim.transform);
            }

            // Set the velocity of the clones rigidbody by multiplying its forward direction
            // by its projectile speed.
            clone.rigidbody.velocity = clone.transform.forward * 200;

        }
        public void Fire()
        {
            FireCall = true;
        }
    }

}
