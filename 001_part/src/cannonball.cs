using System;
using UnityEngine;

/// <summary>
/// This part holds only the constructor and Main; the ball's Unity messages are in the other part.
/// </summary>
[Serializable]
public partial class cannonball : MonoBehaviour
{
	public cannonball() {}
	public virtual void Main() {}
}
