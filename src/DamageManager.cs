using UnityEngine;

/// <summary>
/// Health that damage lowers. At none the object is dead, stops counting as an "Enemy" (it stays
/// for its death animation) and is reported to the GameplayUIController's LeftEnemy.
/// </summary>
public class DamageManager : MonoBehaviour
{
	public float HP = 100;
	public bool dead;

	public void ApplyDamage(float damage)
	{
		if(dead)
			return;
		HP -= damage;
		if(HP <= 0)
		{
			dead = true;
			gameObject.tag = "Untagged";
			GameObject.FindGameObjectWithTag("GameController").SendMessage("LeftEnemy", SendMessageOptions.DontRequireReceiver);
		}
	}
}
