// Stand-in for Unity (not the engine): the UI components the game's scripts write to.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1f;
		public Sprite sprite;
		/// <summary>Kept between 0 and 1.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Button : Behaviour
	{
		public Image image;
	}
}
