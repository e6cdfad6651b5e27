/*
 * Behaviour with empty Start and Main methods and no state.
 */
using System;
using UnityEngine;

[Serializable]
public class phpTestingCheck : MonoBehaviour
{
	public phpTestingCheck() {}
	public virtual void Start() {}
	public virtual void Main() {}
}
