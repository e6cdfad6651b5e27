// Stand-in for what NGUI's event camera does around the game: the touch state of an event, and the labels on screen.
using System.Linq;

namespace UnityEngine
{
	public static partial class StandIn
	{
		/// <summary>Sets the touch of the next NGUI event (OnPress, OnDrag, OnClick): its id, screen position and the world point it hit.</summary>
		public static void Touch(int touchId, Vector2 screenPos, Vector3 hitPoint)
		{
			UICamera.currentTouchID = touchId;
			UICamera.currentTouch = new UICamera.MouseOrTouch { pos = screenPos };
			UICamera.lastHit = new RaycastHit { point = hitPoint };
		}

		/// <summary>The enabled labels on active objects, in scene order.</summary>
		public static UILabel[] Labels() => Engine.gameObjects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<UILabel>()).Where(l => l.enabled && Object.Alive(l)).ToArray();
	}
}
