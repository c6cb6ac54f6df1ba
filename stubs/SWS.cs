// Stand-in for the waypoint package (SWS): a path of waypoints and a mover that walks it.
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}

	public class splineMove : MonoBehaviour
	{
		public float speed = 5;
		public PathManager pathContainer;
		public int startPoint;
		public bool reverse;
		public bool onStart;
		// What the scene hooked to the path's end: a method of a component, as a path event.
		public MonoBehaviour endReceiver;
		public string endMethod;
		int next;
		bool moving, paused;

		void Start()
		{
			if (onStart)
				StartMove();
		}

		public void SetPath(PathManager path)
		{
			pathContainer = path;
			StartMove();
		}

		/// <summary>Starts at the start point, or at the last waypoint when going in reverse.</summary>
		public void StartMove()
		{
			int first = reverse ? pathContainer.waypoints.Length - 1 : startPoint;
			transform.position = pathContainer.waypoints[first].position;
			next = first + (reverse ? -1 : 1);
			moving = true;
			paused = false;
		}

		/// <summary>Pauses until Resume.</summary>
		public void Pause(float seconds) { paused = true; }

		public void Resume() { paused = false; }

		void Update()
		{
			if (!moving || paused)
				return;
			var waypoints = pathContainer.waypoints;
			if (next >= 0 && next < waypoints.Length) {
				Vector3 target = waypoints[next].position;
				float move = speed * Time.deltaTime;
				bool arrived = Vector3.Distance(transform.position, target) <= move;
				transform.position = Vector3.MoveTowards(transform.position, target, move);
				if (!arrived)
					return;
				next += reverse ? -1 : 1;
				if (next >= 0 && next < waypoints.Length)
					return;
			}
			moving = false;
			if (endReceiver != null)
				Host.Send(endReceiver, endMethod);
		}
	}
}
