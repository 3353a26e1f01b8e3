using UnityEngine;

public class MGUIButton : MonoBehaviour 
{
	/// <summary>
	/// Спец эффект, если кнопка заблокирована.
	/// </summary>
	public enum BlockEffect {
		None,
		Hide,
		NewMesh,
	}
	
	
	/// <summary>
	/// Last button the cursor entered; a button that is no longer this one drops its hover state.
	/// </summary>
	private	static	MGUIButton	hoveredButton;
	
	private	bool				onButton;
	
	/// <summary>
	/// Описание кнопки
	/// </summary>
	public	MGUIDescriptionElement	description;
	
	/// <summary>
	/// Заблокирована ли кнопка
	/// </summary>
	public	bool		blockButton;
	
	/// <summary>
	/// Блок эффект
	/// </summary>
	public	BlockEffect	blockEffect;
	
	/// <summary>
	/// Mesh для BlockEffect.NewMesh
	/// </summary>
	public	Mesh		blockEffectMesh;
	
	/// <summary>
	/// ID
	/// </summary>
	public	int			ButtonID;
	
	/// <summary>
	/// Mesh который активируется при направлении курсора на кнопку.
	/// </summary>
	public	Mesh		effectOnButton;
	
	/// <summary>
	/// В ChickPoint кнопка такая что это туда нужно нажать.
	/// </summary>
	public	bool		chickPoint;
	
	/// <summary>
	/// Убрать меш если chickPoint выделен.
	/// </summary>
	public	bool		chickPointHide;	
	
	/// <summary>
	/// Mesh для ChickPoint == true.
	/// </summary>
	public	Mesh		effectChickPoint;
	
	/// <summary>
	/// Если эффект изменения масштаба вкючен.
	/// </summary>
	public	bool		isEffectScaleOnButton;
	/// <summary>
	/// Масштаб который добавляет кнопка при наведении курсора.
	/// </summary>
	public	Vector3		effectScaleOnButton;
	/// <summary>
	/// Скорость изменения масштаба.
	/// </summary>
	public	float		effectScaleSpeedOnButton;
	
	/// <summary>
	/// Имя.
	/// </summary>
	public	string		myTag;
	
	/// <summary>
	/// Пауза будет учитывать сдвиг из-за паузы.
	/// </summary>
	public	bool		pauseDeltaTime;
	
	private	MeshFilter		_meshFilter;
	
	private	Mesh		mesh;
	
	private	Vector3		startSize;
	
	private	Vector3		toScaling;
	
	protected	Transform	_transformBut;
	
	public	event	EventHandlerMGUIButton		eventPushOnButton;
	
	public	event	EventHandlerMGUIButton		eventPushOnButtonOverBlock;
	
	public	event	EventHandlerMGUIButtonFloat	eventPickingOfButton;
	
	public	event	EventHandlerMGUIButton		eventCursorOnButton;
	
	public	event	EventHandlerMGUIButton		eventCursorOutButton;
	
	protected virtual void Awake() {
		useGUILayout		=	false;
		
		_meshFilter			=	GetComponent<MeshFilter>();
		// Keeps the original mesh so hover, check-point and block effects can restore it.
		if (_meshFilter != null) mesh	=	_meshFilter.mesh;
		
		// Applies the check-point mesh set in the Inspector at start.
		ChickPoint			=	chickPoint;
		
		_transformBut		=	transform;
		startSize			=	_transformBut.localScale;
		// Hover target is the start scale plus the offset, and both are fixed at Awake.
		toScaling			=	startSize + effectScaleOnButton;
	}
	
	protected virtual void Start() {
		if (blockButton)	SetBlockEffect(blockEffect);
	}
	
	protected virtual void Update() {
		if (onButton) {
			if (description != null) {
				description.Activate();
			}
			// Hover ends when another button takes the cursor or the GUI no longer gets the pick.
			if (hoveredButton != this || !ControllerInput.PickInMGUI) {
				CursorOutButton();
				onButton	=	false;
			}
		}
		
		if (isEffectScaleOnButton) {
			if (!blockButton) {
				float	deltaTime	=	pauseDeltaTime ? TimePause.deltaTime : Time.deltaTime;
			
				if (onButton) {
					// Exponential ease toward the target; a higher speed reaches it faster.
					_transformBut.localScale = Vector3.Lerp(_transformBut.localScale, toScaling , deltaTime * effectScaleSpeedOnButton);
				} else {
					_transformBut.localScale = Vector3.Lerp(_transformBut.localScale, startSize , deltaTime * effectScaleSpeedOnButton);
				}
			}
		
			// Blocked buttons snap back to the start scale with no easing.
			if (blockButton && _transformBut.localScale != startSize) _transformBut.localScale	=	startSize;
		}
	}
	
	/// <summary>
	/// Active collision
	/// </summary>
	/// <value><c>true</c> if set collision; otherwise, <c>false</c>.</value>
	public bool SetCollision {
		set {
			CollisionActivate = value;	
		}
	}
	
	/// <summary>
	/// Показать, что кнопка тут.
	/// </summary>
	/// <value><c>true</c> if chick point; otherwise, <c>false</c>.</value>
	public	bool	ChickPoint {
		get {
			return chickPoint;
		}
		set {
			chickPoint	=	value;
			
			// A check-point mesh takes priority; hiding the renderer applies only when no such
			// mesh is set.
			if (effectChickPoint != null) {
				if (chickPoint) {
					_meshFilter.mesh = effectChickPoint;
				} else {
					_meshFilter.mesh = mesh;
				}
			}
			else if (chickPointHide) {
				GetComponent<Renderer>().enabled = !value;
			}
		}
	}
	
	/// <summary>
	/// Блок эффект
	/// </summary>
	private void SetBlockEffect(BlockEffect bf) {
		blockEffect		=	bf;
		
		if (blockEffect == BlockEffect.Hide)	GetComponent<Renderer>().enabled	=	false;
		if (blockEffect == BlockEffect.NewMesh)	_meshFilter.mesh 	= 	blockEffectMesh;
		
		// Restores the normal mesh in case a hover mesh was showing when the block started.
		if (effectOnButton != null && blockEffect != BlockEffect.NewMesh) _meshFilter.mesh	=	mesh;
	}
	
	/// <summary>
	/// Заблокирована ли кнопка
	/// </summary>
	public bool BlockButton {
		get {
			return blockButton;
		}
		set {
			blockButton		=	value;
			
			if (blockButton)	SetBlockEffect(blockEffect);
			else				ResetBlockEffect();
		}
	}
	
	/// <summary>
	/// Восстанавливает кнопку после блока
	/// </summary>
	private void ResetBlockEffect() {
		// Re-enables the renderer in case the Hide effect was in use.
		if (blockEffect == BlockEffect.Hide) GetComponent<Renderer>().enabled	=	true;
		if (blockEffect == BlockEffect.NewMesh)	_meshFilter.mesh 	= 	mesh;
	}
	
	/// <summary>
	/// Отработка при нажатии на кнопку
	/// </summary>
	public virtual void PushOnButton() {
		
		// Blocked buttons skip the normal push event, yet the over-block event below still fires.
		if (!blockButton && ControllerInput.Push && eventPushOnButton != null) eventPushOnButton(this);
		
		PushOnButtonOverBlock();
	}
	
	/// <summary>
	/// Отработка при нажатии на кнопку ,но не блокируется при блокированной кнопке
	/// </summary>
	public virtual void PushOnButtonOverBlock() {
		
		if (ControllerInput.Push && eventPushOnButtonOverBlock != null) eventPushOnButtonOverBlock(this);
	}
	
	public virtual void PickingOfButton() {
		
		if (!blockButton && eventPickingOfButton != null) eventPickingOfButton(this, 0);
	}
	
	/// <summary>
	/// Если курсор перешел на кнопку.
	/// </summary>
	public virtual void CursorOnButton() {
		// The onButton check stops the enter event from repeating while the cursor stays on the
		// button.
		if (!blockButton && !onButton) {
			if (eventCursorOnButton != null) eventCursorOnButton(this);
			
			hoveredButton				=	this;
			onButton					=	true;
			
			if (effectOnButton != null)	_meshFilter.mesh	=	effectOnButton;
			
		}
	}
	
	/// <summary>
	/// Если курсор убран с кнопки.
	/// </summary>
	public virtual void CursorOutButton() {
		if (!blockButton) {
			if (effectOnButton != null) _meshFilter.mesh	=	mesh;
			if (eventCursorOutButton != null) eventCursorOutButton(this);
		}
	}
	
	public void SetMesh(Mesh m) {
		_meshFilter.mesh	=	m;
	}
	
	public bool CollisionActivate {
		set {
			GetComponent<Collider>().enabled	=	value;
		}
	}
	
	
}
