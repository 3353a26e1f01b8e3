/*
 * Moves the object along its own x axis at speed units per second and snaps it to setPosOnEnd once
 * its local x passes moveToX. The sign of moveToX decides which direction counts as passing.
 */
using UnityEngine;
public class ScrollingMovePlask : MonoBehaviour {

    public float speed;
	public float moveToX;
    public Vector3 setPosOnEnd;
	Transform _transform;
	void Start()
	{
		_transform = transform;
	}

	void Update()
	{
		transform.Translate(new Vector3(speed * Time.deltaTime,0,0));
		if(moveToX>0)
		{
			if(_transform.localPosition.x >= moveToX)
			{
				_transform.localPosition = setPosOnEnd;
			}
		}
		else
		{
			if(_transform.localPosition.x <= moveToX)
			{
				_transform.localPosition = setPosOnEnd;
			}
		}
	}
}
