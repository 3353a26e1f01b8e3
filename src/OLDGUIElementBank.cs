/*
 * Shows a goods icon with a number and can play a short scale pulse and a red number flash. Create
 * stores values that Start applies, and Update runs both effects over time.
 */
using UnityEngine;

public class OLDGUIElementBank : MonoBehaviour 
{
	public 	Goods[]	goodsMeshIco;
	
	public	Mesh[]	meshIco;

	
	public	MeshFilter	icoMeshFilter;
	
	public	Renderer	render;
	
	public	MGUINumberCollectionLine	number;
	
	private	Goods		startGoods;
	
	private	int			startNum;
	
	private	Transform	_transform;
	
	private	bool			playFx;
	private	bool			playFxStadia;
	private	float		playFxScale;
	private	bool			playRedFx;
	private float		playRedFxTime;
	
	
	void Awake() {
		_transform	=	transform;
	}
	
	void Start () {
		// Only values given to Create before Start are applied here.
		if (startGoods != Goods.None) {
			Set(startGoods, startNum);		
		}
	}
	
	void Update() {
		if (playFx) {
			if (!playFxStadia) {
				playFxScale += Time.deltaTime * 2f;
				// The scale offset grows at 2 per second until it passes 0.15, which takes about
				// 0.08 s. It then shrinks at 1 per second back to 0, so the object peaks near 1.15
				// times its size.
				if (playFxScale > 0.15f) {
					playFxStadia = true;	
				}
			}
			
			if (playFxStadia) {
				playFxScale -= Time.deltaTime;
				if (playFxScale <= 0) {
					playFx		=	false;
					playFxScale	=	0;
				}
			}
			
			_transform.localScale = new Vector3(1 + playFxScale, 1 + playFxScale, 1 + playFxScale);
		}
		
		
		if (playRedFx) {
			playRedFxTime -= Time.deltaTime;
	
			if (playRedFxTime <= 0) {
				playRedFx	=	false;
				number.SetColor(MGUINumberColor.Default);
			}
		}
	}
	
	
	public void SetIco(Goods g) {
		ShowIco	=	true;
		// goodsMeshIco and meshIco are read as parallel arrays. With no match the mesh stays as it
		// was, and with duplicates the last match wins.
		for (int n = 0;n < goodsMeshIco.Length;n++)
			if (goodsMeshIco[n] == g) icoMeshFilter.mesh	=	meshIco[n];
	}
	
	public void SetNumber(int i) {
		number.SetNumber(i);
	}
	
	public void SetNumber(int i, MGUINumberColor col) {
		number.SetNumber(i, col);
	}
	
	public void Set(Goods goods, int num) {
		SetIco(goods);
		SetNumber(num);
	}
	
	public void Set(Goods goods, int num, MGUINumberColor col) {
		SetIco(goods);
		SetNumber(num, col);
	}
	
	public void Create(Goods goods, int i) {
		startGoods		=	goods;
		startNum		=	i;
	}
	
	public void Clear() {
		number.Clear();
		ShowIco			=	false;
	}
	
	private bool ShowIco {
		set {
			if (render != null) render.enabled = value;
		}
	}
	
	public void PlayFX() {
		playFx		=	true;
		playFxScale	=	0;
		playFxStadia=	false;
		
		_transform.localScale = new Vector3(1, 1, 1);
	}

	public void PlayRedFX() {
		PlayFX();
		
		number.SetColor(MGUINumberColor.Red);
		
		// Update sets the colour back to Default after 0.3 seconds.
		playRedFxTime	=	0.3f;
		playRedFx		=	true;
	}

}
