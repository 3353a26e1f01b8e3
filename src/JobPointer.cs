/*
 * Marker above a job that spins while shown and switches between red and green meshes. The setters
 * act only on a real change.
 */
using UnityEngine;

public class JobPointer : MonoBehaviour {

	/// <summary>
	/// Rotation speed in degrees per second, so a full turn takes about 14.4 seconds.
	/// </summary>
	private const float SPEED = 25f;
	private Renderer _render;
	private Transform _transform;
	private bool show;
	// -------
	public MeshFilter meshFilter;
	public Mesh red;
	public Mesh green;
	/// <summary>
	/// Starts as true, so a first RedMode of true leaves the mesh from the scene in place.
	/// </summary>
	private bool redMode = true;

	void Awake () {
		_transform = transform;
		_render = GetComponent<Renderer>();
	}

	void Start () {
		_render.enabled = false;
	}
	
	void Update () {
		if (show) {
			_transform.localEulerAngles += new Vector3(0f, SPEED * Time.deltaTime, 0f);
		}
	}

	// -----------------
	public bool Show {
		set {
			if (value != show) {
				show = value;
				_render.enabled = value;
			}
		}
	}

	public bool RedMode {
		set {
			if (value != redMode) {
				redMode = value;
				if (redMode) {
					meshFilter.mesh = red;
				} else {
					meshFilter.mesh = green;
				}
			}
		}
	}
}
