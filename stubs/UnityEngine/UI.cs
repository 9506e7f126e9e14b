// Stand-in for Unity's UI: the buttons, images and texts that the scripts set.
namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public Image image { get { return gameObject.GetComponent<Image>(); } }
	}

	public class Text : Component {
		public string text;
	}
}
