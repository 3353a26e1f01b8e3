using UnityEngine;

public class MGUIDescriptionElement : MonoBehaviour
{
	/// <summary>
	/// Пауза перед тем как показать описание.
	/// </summary>
	public	float		pauseToShow	=	1f;
	
	/// <summary>
	/// Таймер, при активации этого компонента устанавливается на два и уменьшается на 1 каждый Update.
	/// </summary>
	private	int			timerToHide;
	
	/// <summary>
	/// Таймер, через сколько показать.
	/// </summary>
	private	float		timerToShow;
	
	/// <summary>
	/// Ренйдер, для переключения: видно / не видно.
	/// </summary>
	private	MeshRenderer	_meshRenderer;
	
	/// <summary>
	/// Фильтр, для смены Mesh.
	/// </summary>
	private	MeshFilter		_meshFilter;
	
	private	bool			setMesh;
	
	void Awake() {
		_meshRenderer	=	GetComponent<MeshRenderer>();
		_meshFilter		=	GetComponent<MeshFilter>();
	}
	
	void Update() {
		// Activate must be called every frame to stay visible; after about two frames without a
		// call the description hides and its delay restarts.
		if (timerToHide > 0) {
			timerToHide--;
			
			if (timerToHide <= 0) {
				_meshRenderer.enabled	=	false;
				setMesh					=	false;
				timerToShow				=	0;
			}
		}
	}
	
	public	void	Activate(Mesh mesh) {
		
		// The mesh is set once per showing, so later calls do not change it until the description
		// hides.
		if (!setMesh) {
			_meshFilter.mesh		=	mesh;
			setMesh					=	true;
		}
		
		Activate();
	}
	
	public	void	SetMesh(Mesh m) {
		GetComponent<MeshFilter>().mesh	=	m;
	}
	
	public	void	Activate() {
		// Only time spent in Activate counts toward pauseToShow, so it shows after pauseToShow
		// seconds of continuous hover.
		if (timerToShow >= pauseToShow) {
			_meshRenderer.enabled	=	true;
		}
		else {
			timerToShow	+=	Time.deltaTime;
		}
		
		timerToHide	=	2;
	}
	
}
