// Stand-in for UnityEngine's asset and renderer types that several libraries share (NGUI, DOTween):
// they keep state only; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Texture : Object { }
	public partial class Sprite : Object { }
	public partial class AudioClip : Object { }

	public partial class Material : Object
	{
		internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() {}
		public Material(Material source) { name = source.name; properties = new Dictionary<string, object>(source.properties); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string name) => properties.TryGetValue(name, out var v) ? (Color)v : Color.white;
		public void SetColor(string name, Color value) => properties[name] = value;
		public void SetTextureOffset(string name, Vector2 value) => properties[name + "_ST"] = value;
	}

	public partial class Renderer : Component
	{
		Material own;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>The renderer's own material, made on first use as in Unity.</summary>
		public Material material { get => own ??= new Material { name = name + " (Instance)" }; set => own = value; }
		internal override Component CloneState()
		{
			var c = (Renderer)base.CloneState();
			if (own != null) c.own = new Material(own);
			return c;
		}
	}

	public partial class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
	}
}
