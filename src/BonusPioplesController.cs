/*
 * Spawns walking figures between registered points. Every 1.5 to 3.5 seconds, while fewer than 20
 * are active and at least two points exist, it instantiates a random prefab at one point and sends
 * it toward another. Figures call RemovePiople when they arrive, which frees a slot. The static
 * methods reach the single instance stored in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class BonusPioplesController : MonoBehaviour
{
	private const Int32 MAX_COUNT = 20;
	
	private static BonusPioplesController _this;
	private List<Vector3> points = new List<Vector3>();
	private Int32 countPioples;
	public GameObject[] prefPiopels;
	private Single timer;
	
	
	private void Awake ()
	{
		_this = this;
	}
	
	private void Update ()
	{
		// The timer is reset even when fewer than two points exist, so spawning is retried on the
		// next interval.
		if (timer <= 0 && countPioples < MAX_COUNT) {
			timer = Random.Range(1.5f, 3.5f);
			if (points.Count >= 2) {
				SendPiople();
			}
		} else {
			timer -= Time.deltaTime;
		}
	}
	
	private void SendPiople ()
	{
		countPioples++;
		Vector3 pGo = GetRndPoint(Vector3.zero);
		Vector3 pCome = GetRndPoint(pGo);
		Transform piople = Instantiate<GameObject>(prefPiopels[Random.Range(0, prefPiopels.Length)], pGo, new Quaternion()).transform;
		BonusPiople piopleCS = piople.gameObject.GetComponent<BonusPiople>();
		piopleCS.Go(pCome);
	}
	
	/// <summary>
	/// Vector3.zero means no point to avoid, so a point at the origin cannot be excluded this way.
	/// </summary>
	private Vector3 GetRndPoint (Vector3 rem)
	{
		Vector3 r;
		if (rem == Vector3.zero) {
			r = points[Random.Range(0, points.Count)];
		} else {
			Int32 i = Random.Range(0, points.Count);
			// On a clash only one step forward is taken, so repeated entries of the same point can
			// still produce the same position.
			if (points[i] == rem) {
				i += 1;
				if (i >= points.Count) i = 0;	
			}
			r = points[i];
		}
		return r;
	}
	
	
	/// <summary>
	/// Goes through the static instance, so it only works once Awake has run.
	/// </summary>
	public static void AddPoint (Vector3 v)
	{
		_this.points.Add(v);
	}
	
	public static void RemovePiople ()
	{
		_this.countPioples--;
	}
}
