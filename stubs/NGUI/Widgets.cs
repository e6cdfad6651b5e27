// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIInput): they hold their state; nothing is drawn.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>Where an edge is anchored: a fraction of the target's size plus pixels.</summary>
	[Serializable] public class AnchorPoint
	{
		public float relative, absolute;
		public void Set(float relative, float absolute) { this.relative = relative; this.absolute = absolute; }
	}
	public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint { relative = 1 };
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[field: SerializeField] public Color color { get; set; } = Color.white;
	[field: SerializeField] public int depth { get; set; }
	public override float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
}

public class UIBasicSprite : UIWidget
{
	Material mat;
	[field: SerializeField] public float fillAmount { get; set; } = 1;
	/// <summary>The widget's own material, made on first use.</summary>
	public Material material => mat ??= new Material { name = name + " (Material)" };
}

public class UISprite : UIBasicSprite
{
	[field: SerializeField] public string spriteName { get; set; } = "";
}

public class UITexture : UIBasicSprite
{
	[field: SerializeField] public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
	[field: SerializeField] public string text { get; set; } = "";
}

/// <summary>A text field. Both NGUI 2 (text, selected) and NGUI 3 (value, isSelected) names, as the game uses both.</summary>
public class UIInput : MonoBehaviour
{
	internal static UIInput selection; // one field has the keyboard at a time
	[field: SerializeField] public string value { get; set; } = "";
	public string text { get => value; set => this.value = value; }
	public bool isSelected
	{
		get => selection == this;
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}
	public bool selected { get => isSelected; set => isSelected = value; }
}
