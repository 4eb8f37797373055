/*
 * Moves the object on the world ground plane with the arrow keys at Speed units per second,
 * independent of frame rate. Held keys add up, so Up plus Right at Speed 3 moves diagonally at
 * about 4.24 units per second.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour
{
	public float Speed = 3.0f;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{	
		if(Input.GetKey(KeyCode.UpArrow))
		{
			transform.position += new Vector3(0.0f, 0.0f, 1.0f) * Speed * Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.DownArrow))
		{
			transform.position += new Vector3(0.0f, 0.0f, -1.0f) * Speed * Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.position += new Vector3(-1.0f, 0.0f, 0.0f) * Speed * Time.deltaTime;
		}
		
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.position += new Vector3(1.0f, 0.0f, 0.0f) * Speed * Time.deltaTime;
		}
	}
}
