using UnityEngine;

public class RagdollForce : MonoBehaviour {
	
	public Vector3 startingVelocity = Vector3.zero; //The starting velocity applied to the ragdoll

	// Use this for initialization
	void Start () {
		// Every child Rigidbody gets the same velocity, so the whole ragdoll launches together.
		foreach(Rigidbody item in gameObject.GetComponentsInChildren<Rigidbody> ())
		{
			item.velocity = startingVelocity; //set velocity of all ragdoll parts
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
