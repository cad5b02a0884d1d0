// Stand-in for the game engine's MonoBehaviour: the base of every script, with print, Invoke and
// coroutines run by EngineHost's frames.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void Invoke(string methodName, float time)
		{
			EngineHost.Later(this, time, () => EngineHost.Call(this, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.Step(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
