/*
 * Walking figure: Go sets a random speed, a target and a matching walk animation, Start moves it
 * to that target, and on arrival it reports to the controller and destroys itself.
 */
using UnityEngine;

public class BonusPiople : MoveUnit
{
	private Vector3 goIn;
	
	protected override void Start ()
	{
		base.Start ();
		MoveTo(goIn);
	}
	
	/// <summary>
	/// Must be called before Start runs, because Start reads goIn.
	/// </summary>
	public void Go (Vector3 v)
	{
		speed = Random.Range(0.3f, 0.4f);
		goIn = v;
		GetComponent<Animation>()["walking"].time = 0;
		GetComponent<Animation>()["walking"].speed = speed * 3;
		GetComponent<Animation>().Play("walking");
	}
	
	protected override void MoveFinished ()
	{
		base.MoveFinished ();
		BonusPioplesController.RemovePiople();
		Destroy(gameObject);
	}
}
