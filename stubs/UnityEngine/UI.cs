// Stand-in for Unity's UI (not Unity itself): the graphics that the scripts size and colour.
namespace UnityEngine
{
	public class RectTransform
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		RectTransform rect;
		Material mat;
		public RectTransform rectTransform { get { return rect ?? (rect = new RectTransform()); } }
		public Material material { get { return mat ?? (mat = new Material(null)); } }
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Image : Graphic
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}
