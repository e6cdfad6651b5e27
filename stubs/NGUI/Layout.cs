// Stand-in for NGUI's layout and event helpers (UIGrid, UIScrollView, UICamera, NGUIMath, NGUITools).
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>Lays out its active children in cells, row by row, from its origin rightwards and down.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200, cellHeight = 200;
	public int maxPerLine; // cells in a row; 0 is one row

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

public class UIScrollView : MonoBehaviour { }

/// <summary>The touch that the event being sent (OnPress, OnClick, OnDrag…) belongs to; the host sets it through StandIn.Touch.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch { public Vector2 pos; }
	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch;
	public static RaycastHit lastHit;

	[ModuleInitializer] internal static void Init() => Engine.resets.Add(() =>
	{
		currentTouchID = -1;
		currentTouch = null;
		lastHit = default;
		UIInput.selection = null;
	});
}

public static class NGUIMath
{
	/// <summary>Puts trans where target is.</summary>
	public static void OverlayPosition(Transform trans, Transform target) => trans.position = target.position;
}

public static class NGUITools
{
	/// <summary>A copy of the prefab under parent, keeping the prefab's local position, rotation and scale, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.SetParent(parent.transform, false);
		go.layer = parent.layer;
		return go;
	}
}
