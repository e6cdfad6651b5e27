/*
 * Empty behaviour with no fields and an empty Main.
 */
using System;
using UnityEngine;

[Serializable]
public class tnet_old : MonoBehaviour
{
	public tnet_old() {}
	public virtual void Main() {}
}
