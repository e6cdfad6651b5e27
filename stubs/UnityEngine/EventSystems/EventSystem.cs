// Stand-in for UnityEngine.EventSystems: the current event system, its selected object, and OnSelect sent to ISelectHandler components.
using System.Linq;

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public interface ISelectHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public class EventSystem : MonoBehaviour
	{
		/// <summary>The first enabled event system, as in Unity.</summary>
		public static EventSystem current { get; private set; }
		public GameObject currentSelectedGameObject { get; private set; }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() => Engine.resets.Add(() => current = null);

		void OnEnable() { if (current == null) current = this; }
		void OnDisable() { if (current == this) current = null; }

		/// <summary>Selects the object (null clears) and sends OnSelect to its select handlers.</summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject) return;
			currentSelectedGameObject = selected;
			if (!selected) return;
			var data = new BaseEventData();
			foreach (Component c in selected.components.ToArray())
				if (c is ISelectHandler h && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)) h.OnSelect(data);
		}
	}
}
