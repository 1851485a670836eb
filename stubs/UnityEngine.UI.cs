// Stand-in for Unity's UI (UnityEngine.UI): a Text and an Image that print their changes.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		string shown;

		public string text {
			get { return shown; }
			set {
				if (value != shown)
					Engine.Show (gameObject.name + " text: " + value);
				shown = value;
			}
		}
	}

	public class Image : Behaviour
	{
		public override bool enabled {
			get { return base.enabled; }
			set {
				if (value != base.enabled)
					Engine.Show (gameObject.name + " image " + (value ? "enabled" : "disabled"));
				base.enabled = value;
			}
		}
	}
}
