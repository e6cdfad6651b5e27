// Stand-in for small assets' components: Toony Colors Pro 2's TCP2_CameraDepth and SRF's SRMonoBehaviour.
using UnityEngine;

/// <summary>Whether the camera renders a depth texture; kept only.</summary>
public class TCP2_CameraDepth : MonoBehaviour
{
	public bool RenderDepth;
}

public abstract class SRMonoBehaviour : MonoBehaviour
{
	public GameObject CachedGameObject => gameObject;
}
