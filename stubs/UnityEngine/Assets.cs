// Stand-in for the engine's asset types Sprite, Texture, Texture2D, TextAsset and Font. No pixels or glyphs
// are kept: an asset has its name and the sizes or text the code reads. The constructors with arguments
// are how Resources.Load and the web request handlers make assets (Unity has no public one for Sprite).
using System.Text;

namespace UnityEngine {
	public class Sprite : Object {
		public Sprite() {
		}

		public Sprite(string name) {
			this.name = name;
		}

		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			Sprite sprite = new Sprite(texture.name);
			sprite.rect = rect;
			return sprite;
		}
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D() {
		}

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object {
		public TextAsset() : this("") {
		}

		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; private set; }

		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }

		public override string ToString() {
			return text;
		}
	}

	public class Font : Object {
	}
}
