/*
 * Turns a mouse drag on this object into movement of its local x between startPos and startPos -
 * SizeScroll, reported as a 0-to-1 level. OnMouseDown starts the drag, Update moves it each frame,
 * and releasing the mouse ends it.
 */
using UnityEngine;

public class MGUIButtonScroll : MonoBehaviour
{
	private	float		move;
	
	private	bool		moveClick;
	
	public	float		SizeScroll		=	1f;
	private float		startPos;
	
	public	float		speed			=	1000f;
	
	private	float		dist;
	
	private	Camera		guiCamera;
	
	public	event		EventHandler	eventMove;
	
	private	Transform		_transform;
	
	void Awake() {
		_transform			=		transform;
		startPos			=		_transform.localPosition.x;
	}
	
	void Start () {
		guiCamera			=		GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		// The cursor ray is sampled at this depth, measured from the near plane, so the sampled
		// point sits about as far from the camera as the handle.
		dist 				= 		Vector3.Distance (_transform.position, guiCamera.transform.position) - guiCamera.nearClipPlane;
	}

	void Update () {
		Moving();
	}
	
	
	void OnMouseDown() {
		moveClick	=	true;
	}
	
	void Moving() {
		// Dragging runs only while eventMove has a subscriber, and the release check below is
		// inside this block too.
		if (moveClick && eventMove != null) {
			eventMove();
			
			Ray		ray		=	guiCamera.ScreenPointToRay (Input.mousePosition);
		
       		Vector3	CR   	=   ray.GetPoint( dist );
		
			Vector3	p		=	guiCamera.WorldToScreenPoint(CR);
			Vector3 b		=	guiCamera.WorldToScreenPoint(_transform.position);
		
			float	deltaDist	=	Vector3.Distance(new Vector3(p.x, 0, 0), new Vector3(b.x, 0, 0));
			
			// The step grows with the horizontal pixel gap. A 200-pixel gap at speed 1000 moves
			// 0.2 local units this frame.
			float	delta	=	deltaDist / speed;
			
			if (p.x < b.x) {
				_transform.localPosition	+=	new Vector3(delta, 0, 0);
			
				// Together with the check below, this keeps x within [startPos - SizeScroll,
				// startPos].
				if (_transform.localPosition.x > startPos) _transform.localPosition	=	new Vector3(startPos, _transform.localPosition.y, _transform.localPosition.z);
			}
			
			if (p.x > b.x) {
 				_transform.localPosition	-=	new Vector3(delta, 0, 0);
			
				if (transform.localPosition.x < startPos - SizeScroll) transform.localPosition	=	new Vector3(startPos - SizeScroll, _transform.localPosition.y, _transform.localPosition.z);
			}
			
			if (Input.GetMouseButtonUp(0)) {
				moveClick	=	false;
			}
		}
	}
	
	public float GetScrollLevel {
		get {
			// The level is 0 at startPos and 1 at startPos - SizeScroll. With SizeScroll 2 and x
			// one unit below startPos, it is 0.5.
			return (startPos - _transform.localPosition.x) / SizeScroll;
		}
	}
	
	public float SetScrollLevel {
		set {
			float	val	=	value;
			if (val > 1f) val	=	1f;
			if (val < 0f) val	=	0f;
			
			float	x	=	startPos - SizeScroll * val;
			
			_transform.localPosition	=	new Vector3(x, _transform.localPosition.y, _transform.localPosition.z);
		}
	}
}
