/*
 * Keeps spawning copies of FXLoop near this object. Each copy is offset by up to positionFactor on
 * every axis and destroyed killtime seconds after it spawns.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class PrefabLooping : MonoBehaviour
{
	public float intervalMin;
	public float intervalMax;
	public float positionFactor;
	public GameObject FXLoop;
	public float killtime;

	public PrefabLooping() {}

	public virtual void Start()
	{
		// The period is drawn only once. With 2 and 4, the first burst fires at once and every
		// later one follows the same drawn value, such as 3.
		InvokeRepeating("Burst", 0, Random.Range(intervalMin, intervalMax));
	}

	public virtual void Burst()
	{
		// No copy spawns while this object's own active flag is off.
		if(!gameObject.activeSelf) return;
		Vector3 pos = transform.position;
		pos.x = pos.x + Random.Range(-positionFactor, positionFactor);
		pos.y = pos.y + Random.Range(-positionFactor, positionFactor);
		pos.z = pos.z + Random.Range(-positionFactor, positionFactor);
		GameObject obj = GameObject.Instantiate(FXLoop, pos, transform.rotation);
		GameObject.Destroy(obj, killtime);
	}

	public virtual void Main() {}
}
