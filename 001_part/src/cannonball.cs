using System;
using UnityEngine;

/// <summary>
/// Declares no Unity message methods, so Unity calls nothing on it.
/// </summary>
[Serializable]
public partial class cannonball : MonoBehaviour
{
	public cannonball() {}
	public virtual void Main() {}
}
