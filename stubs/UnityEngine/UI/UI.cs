// Stand-in for UnityEngine.UI.Text and UnityEngine.CanvasGroup: the uGUI types the game declares (its UI is NGUI); state only.
namespace UnityEngine.UI
{
	public class Text : Behaviour { }
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
	}
}
