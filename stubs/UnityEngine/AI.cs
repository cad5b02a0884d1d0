// Stand-in for the game engine's navigation agent (UnityEngine.AI): no navigation mesh; each frame
// the agent walks its object straight toward its destination.
using System;

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		bool hasDestination;
		Vector3 destination;

		public void SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
		}

		/// <summary>Called by EngineHost once a frame while the agent is enabled and its object active.</summary>
		internal void Move(float deltaTime)
		{
			if (!hasDestination)
				return;
			Vector3 way = destination - transform.position;
			float distance = (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
			float step = speed * deltaTime;
			transform.position = step >= distance ? destination : transform.position + way * (step / distance);
		}
	}
}
