// Stand-in for the Unity engine (host program): the UnityEngine.UI components as plain holders of
// what the scripts set (nothing is laid out or drawn).
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		public float fillAmount { get; set; } = 1f;
	}

	public class Button : Behaviour
	{
	}

	public class Toggle : Behaviour
	{
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}

	public class LayoutElement : Behaviour
	{
		public float minHeight { get; set; }
	}
}
