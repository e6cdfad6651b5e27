// Stand-in for UnityEngine.Camera: a perspective camera whose projection follows its transform; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.gameObjects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Component c in g.components)
							if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
				return null;
			}
		}

		/// <summary>The point at pixel (x, y) of the screen, position.z units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360), w = h * Screen.width / Screen.height;
			var local = new Vector3((2 * position.x / Screen.width - 1) * w, (2 * position.y / Screen.height - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
