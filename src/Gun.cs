using UnityEngine;
using SWS;

/// <summary>
/// One of the player's guns. The shot leaves from the gun along the player's aim and hits the
/// nearest object in line.
/// </summary>
public class Gun : MonoBehaviour
{
	public float Damage = 50;
	public int IndexZoom;
	public bool Zooming;
	public bool Active;

	public void Shoot()
	{
		RaycastHit hit;
		if(!Physics.Raycast(transform.position, transform.forward, out hit))
			return;
		DamageManager damage = hit.collider.GetComponent<DamageManager>();
		if(damage)
			damage.ApplyDamage(Damage);
		CivilianHealth civilian = hit.collider.GetComponent<CivilianHealth>();
		// The player killed an innocent: this is the reason that the fail panel reads.
		if(civilian && !civilian.dead)
		{
			PlayerPrefs.SetString("SenderName","Civilian");
			civilian.Die();
		}
	}
}
