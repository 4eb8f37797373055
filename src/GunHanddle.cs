using UnityEngine;

/// <summary>
/// Sits on the player over its guns, one of which is active at a time.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	Gun[] Guns;
	int current;

	void Start()
	{
		Guns = gameObject.GetComponentsInChildren<Gun>();
		Guns[current].Active = true;
	}

	public void Shoot()
	{
		Guns[current].Shoot();
	}

	public void Zoom()
	{
		Guns[current].Zooming = !Guns[current].Zooming;
	}

	public void SwitchGun()
	{
		Guns[current].Active = false;
		Guns[current].Zooming = false;
		current = (current + 1) % Guns.Length;
		Guns[current].Active = true;
	}
}
