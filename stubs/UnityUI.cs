// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems): the Text and Image
// that the scripts read and write.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.EventSystems { }
