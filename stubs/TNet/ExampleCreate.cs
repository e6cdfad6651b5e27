// Stand-in for TNet's example script ExampleCreate: a click creates a copy of its prefab where the script's object stands.
using UnityEngine;

public class ExampleCreate : MonoBehaviour
{
	public GameObject prefab;
	public void OnClick() { if (prefab) Instantiate(prefab, transform.position, transform.rotation); }
}
