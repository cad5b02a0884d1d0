// Stand-in for the game engine's UI components (UnityEngine.UI): each holds its value and draws nothing.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}

	public class InputField : Component
	{
		public string text { get; set; }
	}

	public class Slider : Component
	{
		public float value { get; set; }
	}
}
