using UnityEngine;
using System;
using System.Collections.Generic;

public static class Display 
{
	
	/// <summary>
	/// Supported aspect range, from 5:4 (1.25) to 16:9 (1.7778).
	/// </summary>
	private 			const	float		ASPECT_MIN	=	1.25f;
	private 			const	float		ASPECT_MAX	=	1.777778f;	
	
	public	static	event	EventHandler	EventReplaceResolution;
	
	/// <summary>
	/// Read once when the class is first touched, so monitors changed later are not seen.
	/// </summary>
	private	static	Resolution[]	resolutions		=	Screen.resolutions;
	private	static	Resolution[]	listGameResolutions;
	
	
	private	static	bool		ResolReplace;
	
	private	static	int			resolutionReplaceFram;
	
	
	public	static Rect GetRectForResolutuion(Vector3 point, float sizeX, float sizeY) {
		float		rectX, rectY, rectW, rectH;
		
		Vector3	viewPos	=	GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>().WorldToScreenPoint(point);
		
		rectW	=	Display.Width / sizeX;
		rectH	=	Display.Height / sizeY;
		
		rectX	=	viewPos.x - rectW * 0.5f;
		// Screen y counts up from the bottom and GUI rects count down from the top, so y is
		// flipped around the rect centre.
		rectY	=	Display.Height - (viewPos.y + rectH * 0.5f);
	
		return new Rect(rectX, rectY, rectW, rectH);
	}
	
	
	public	static Rect GetRectForResolutuionNew(Vector3 point, float sizeX, float sizeY) {
		Camera	cam	=	GameObject.FindGameObjectWithTag("CameraGUI").GetComponent<Camera>();
		
		Vector3	min	=	cam.WorldToScreenPoint(new Vector3(point.x, point.y * -1f, point.z) - new Vector3(sizeX, sizeY, 0));
		Vector3	max	=	cam.WorldToScreenPoint(new Vector3(point.x, point.y * -1f, point.z) + new Vector3(sizeX, sizeY, 0));
		
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
	
	
	/// <summary>
	/// Отдает список резолюшенов, на которых поддерживает игра.
	/// </summary>
	/// <returns>The resolutions.</returns>
	public	static Resolution[]		Resolutions() {
		ScanResolutionForGame();
		
		return listGameResolutions;
	}
	
	/// <summary>
	/// Получает список резолюшенов, на которых поддерживает игра.
	/// </summary>
	private	static void 	ScanResolutionForGame() {
		// The filtered list is built once and cached for the rest of the session.
		if (listGameResolutions == null) {
			List<Resolution>	list	=	new List<Resolution>();
		
			for (int n = 0;n < resolutions.Length;n++) {
				Resolution	res	=	resolutions[n];
				float	asp	=	(float)res.width / res.height;
			
				if (asp >= ASPECT_MIN && asp <= ASPECT_MAX) {
					list.Add(res);
				}
			}
		
			listGameResolutions	=	new Resolution[list.Count];
			for (int n = 0;n < listGameResolutions.Length;n++) listGameResolutions[n] = list[n];
		}
	}
	
	/// <summary>
	/// Метот вызывает ивент, который будет смещать интерфейс. (Этот метод нужно будет вызывать когда закончиться загрузка нового уровня)
	/// </summary>
	public	static void		DoReplaceResalution() {
		if (EventReplaceResolution != null) EventReplaceResolution();
	}
	
	/// <summary>
	/// Учтанавливает resolution с учетом необходимости смещения интерфейса на EventReplaceResolution.
	/// </summary>
	public	static void		SetResolution(int width, int height, bool fullscreen) {
		// Records the frame of the change so UpdateReplaceResolution fires the event on a later
		// frame, after the new size has been applied.
		resolutionReplaceFram	=	Time.frameCount;
		ResolReplace			=	false;
		
		Screen.SetResolution(width, height, fullscreen);
	}
	
	/// <summary>
	/// Определяет поддерживается данный резолюшен игрой.
	/// </summary>
	/// <returns><c>true</c> если поддерживается резолюшен; в противном случае, <c>false</c>.</returns>
	/// <param name="width">Ширина.</param>
	/// <param name="height">Высота.</param>
	public	static bool		ResolutionIs(int width, int height) {
		Resolution[]	res	=	Resolutions();
		
		for (int n = 0;n < res.Length;n++) {
			if (res[n].width == width && res[n].height == height) return true;	
		}
		
		return false;
	}
	
	public	static Resolution GetResolutionMax() {
		Resolution[]	res	=	Resolutions();
		// Takes the last entry as the largest, which relies on Screen.resolutions order; it throws
		// when no resolution passes the aspect filter.
		return res[res.Length - 1];
	}
	
	public	static void UpdateFOV() {
		// Maps aspect onto 0..1 in the range; Lerp clamps, so 5:4 gives FOV 13.6, 16:9 gives 9.6,
		// and wider screens stay at 9.6.
		float	asp			=	(Aspect - ASPECT_MIN) / (ASPECT_MAX - ASPECT_MIN);
		float	cameraFOV	=	Mathf.Lerp(13.6f, 9.6f, asp);
		
		Camera.main.fieldOfView	=	cameraFOV;		
	}
	
	
	public	static float		Width {
		get	{	return Screen.width;	}
	}
	
	public	static float		Height {
		get	{	return Screen.height;	}
	}
	
	
	public	static	float	Aspect {
		get {
			return (float)Screen.width / Screen.height;
		}
	}
	
	/// <summary>
	/// Один раз после кадра смены резолюшена вызывает смещение интерфейса.
	/// </summary>
	public	static void	UpdateReplaceResolution() {
		// Fires once per SetResolution, on the first frame after the change.
		if (!ResolReplace && resolutionReplaceFram < Time.frameCount) {
			ResolReplace	=	true;
			DoReplaceResalution();
		}	
	}
	
}
