/*
 * Flip-book animation that swaps the MeshFilter's mesh through listMeshesFrames, one step every
 * timerPauseSpeed seconds while play is true.
 */
using UnityEngine;

public class MeshListAnimation : MonoBehaviour {

	public Mesh[] listMeshesFrames;
	public float timerPauseSpeed=1;	
	public MeshFilter meshFilter;
	public Renderer render;


	private float timer;
	private int currentFrame;	
	public bool play;

	public bool Play
	{
		set {
			play = value;
		}
	}

	void Update()
	{
		if (play)
		{
			timer  += Time.deltaTime;
			if (timer >= timerPauseSpeed)
			{
				meshFilter.mesh  = listMeshesFrames[currentFrame];
				timer = 0;
				// The check uses the value from before the increment, so with 3 frames the order
				// is 0, 1, 2 and then back to 0.
				if (currentFrame++ >= listMeshesFrames.Length - 1)
				{
					currentFrame = 0;
				}
			}
		}
	}

	/// <summary>
	/// Сброс к нулевому кадру
	/// </summary>
	public void ResetFrames()
	{
		timer = 0;
		currentFrame = 0;
		// Frame 0 shows at once. The next tick shows frame 0 again, because currentFrame is still
		// 0.
		meshFilter.mesh = listMeshesFrames[currentFrame];
	}

	public bool Show
	{
		set
		{
			if (render != null)
			{
				render.enabled = value;
			}
		}
	}
}
