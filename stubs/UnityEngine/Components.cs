// Stand-in for the game engine's built-in components and attributes. AudioSource and Animator are
// devices here: playing writes one line to standard output and does nothing else.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first active camera whose object is tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("sound: " + gameObject.name);
		}
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
			Console.WriteLine("animation: " + gameObject.name + " " + stateName);
		}
	}

	public class AsyncOperation
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeFieldAttribute : Attribute
	{
	}
}
