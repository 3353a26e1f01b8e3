/*
 * Character job that walks away once its work is done. It plays the walking animation and sound,
 * moves the unit to moveTo, raises its end event, and destroys itself 5 seconds later.
 */
using UnityEngine;

public class JobBankir : Job {

	public AudioClip sound;
	public MoveUnit moveUnit;
	public Vector3 moveTo;

	/// <summary>
	/// Countdown until destruction; a value of 0 or less means no countdown is running.
	/// </summary>
	private float time;

	protected override void Update() {
		base.Update ();
		if (time > 0f) {
			time -= Time.deltaTime;
			if (time <= 0f) {
				Destroy(gameObject);
			}
		}
	}

	public override void WorkerEndJob ()
	{
		GetComponent<Animation>().Play("walking");
		Sound.Play(sound);
		moveUnit.MoveTo(moveTo);
		time = 5f;
		base.WorkerEndJob ();
		EventEndJob();
	}

}
