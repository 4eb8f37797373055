using UnityEngine;

/// <summary>
/// A bullet: it lives destructionTime seconds, moving with its rigidbody, and hurts playerTarget
/// by damage when it reaches it.
/// </summary>
public class Projectile : MonoBehaviour
{
	public GameObject playerTarget;
	public float damage;
	public float destructionTime;

	void Start()
	{
		Destroy(gameObject, destructionTime);
	}

	void Update()
	{
		// Reached when the target lies within this frame's step.
		float step = gameObject.rigidbody.velocity.magnitude * Time.deltaTime;
		if(playerTarget && Vector3.Distance(transform.position, playerTarget.transform.position) <= 1 + step)
		{
			DamageManager health = playerTarget.GetComponent<DamageManager>();
			if(health)
				health.ApplyDamage(damage);
			Destroy(gameObject);
		}
	}
}
