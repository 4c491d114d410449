// Replacement for the SWS waypoint package (own code, written from its callers): a PathManager
// holds waypoints, and a splineMove moves its object along them at "speed" while enabled and not paused.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
	}

	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed = 5;
		bool paused;
		int next;

		public void SetPath(PathManager newPath)
		{
			pathContainer = newPath;
			next = 0;
		}

		public void Pause() => paused = true;

		public void Resume() => paused = false;

		void Update()
		{
			if (paused || pathContainer == null || next >= pathContainer.waypoints.Length)
				return;
			Vector3 to = pathContainer.waypoints[next].position - transform.position;
			float step = speed * Time.deltaTime;
			if (to.magnitude <= step)
			{
				transform.position = pathContainer.waypoints[next].position;
				next++;
			}
			else
				transform.position = transform.position + to.normalized * step;
		}
	}
}
