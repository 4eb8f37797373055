// Stand-in of Simple Waypoint System (namespace SWS), outside code that can't be had here: a
// mover along waypoints and the measure of its speed, with only the members the scripts call.
using UnityEngine;

namespace SWS
{
	/// <summary>Moves its object along waypoints at speed units a second of scaled time, from its Start.</summary>
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints = new Vector3[0];
		public float speed = 5;
		/// <summary>The index of the last waypoint reached.</summary>
		public int currentPoint;
		bool paused, stopped;

		void Start()
		{
			if (waypoints.Length > 0) transform.position = waypoints[0];
		}

		void Update()
		{
			float step = speed * Time.deltaTime;
			while (!paused && !stopped && step > 0 && currentPoint + 1 < waypoints.Length)
			{
				Vector3 to = waypoints[currentPoint + 1] - transform.position;
				if (to.magnitude > step)
				{
					transform.position += to * (step / to.magnitude);
					return;
				}
				transform.position = waypoints[++currentPoint];
				step -= to.magnitude;
			}
		}

		public void Pause() { paused = true; }
		public void Resume() { paused = false; }
		public void Stop() { stopped = true; }
	}

	/// <summary>The speed its object moved at over the last frame, 0 while it stands.</summary>
	public class MoveAnimator : MonoBehaviour
	{
		public float speed;
		Vector3 last;

		void Start() { last = transform.position; }

		void Update()
		{
			speed = Time.deltaTime > 0 ? Vector3.Distance(transform.position, last) / Time.deltaTime : 0;
			last = transform.position;
		}
	}
}
