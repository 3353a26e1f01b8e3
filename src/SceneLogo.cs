/*
 * Runs a splash sequence of logos, taken from the inspector list or, with scanFile, from logo1.jpg
 * to logo10.jpg under Application.dataPath/Logo/. Each logo shows for pause seconds or until a key
 * press, with ScreenFade fades between logos, and after the last one the next scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLogo : MonoBehaviour {
	public 	List<Texture>	listLogo	=	new List<Texture>();
	
	public	float			pause		=	3f;
	
	private int				curentLogo	=	0;
	
	
	public	Renderer		rendererMat;
	
	
	
	private bool	 		next;
	private	bool				loadLevel;
	private bool			noLogo;
	
	private	float			time;
	
	private	float			timeErrorBreak;
	
	private	bool			loadDone		=	true;
	
	public	bool			scanFile;
	
	public	string			nexSceneName;
	
	private	List<WWW>		listLogoWWW	=	new List<WWW>();
	
	void Awake() {
		useGUILayout	=	false;	
	}

	void Start () {
		if (scanFile) {
			loadDone	=	false;
			string	path	=	Application.dataPath + "/Logo/";
			
			// A missing file is skipped and the scan goes on to the next number.
			for (int n = 1; n < 11;n++) {
				string	fileName	=	"logo" + n + ".jpg";
				if (System.IO.File.Exists(path + fileName)) {
					listLogoWWW.Add(new WWW("file://" + path + fileName));
				} 
			}
			
			
			
			if (listLogoWWW.Count == 0) noLogo = true;
			
		} else {
			SetLogo();
		
			if (listLogo.Count == 0) noLogo = true;
		}
	}
	
	void Update() {
		if (!loadDone) {
			bool	b	=	true;
			foreach (WWW www in listLogoWWW) {
				if (!www.isDone) {
					b = false;
					break;	
				}
			}
			
			if (b) {
				foreach (WWW www in listLogoWWW) {
					listLogo.Add(www.texture);
				}
				loadDone	=	true;
				
				SetLogo();
				
				ScreenFade.Fade	=	false;
			}
			else if ((timeErrorBreak += Time.deltaTime) >= 7f) {
				// If loads are still pending after 7 seconds in total, the sequence is skipped as
				// if there were no logos.
				loadDone	=	noLogo	=	true;	
			}
				
		}
		
		if (loadDone) {
			// The language selection scene loads instead of nexSceneName when
			// SceneSelectLanguage.IsLoadScene() is true.
			if (noLogo || (loadLevel && !ScreenFade.Playing)) {
			
       			if(SceneSelectLanguage.IsLoadScene()) {
      				UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.NameSceneSelectLanguage);
       			}
				else {
        			UnityEngine.SceneManagement.SceneManager.LoadScene(nexSceneName);
      			}
			}
			
			if (!loadLevel) SelectLogo();
		}
	}
	
	void SelectLogo() {
		if (!ScreenFade.Playing) {
			if (Input.anyKeyDown) Next();
		
			time	+=	Time.deltaTime;
		
			if (time >= pause) {
				time	=	0;
				Next();
			}
		
		}
	
		// Advancing waits for the fade-out started by Next to finish. Past the last logo (with 3
		// logos, at index 3) it starts a fade and sets loadLevel instead of showing a logo.
		if (next && !ScreenFade.Playing) {
			curentLogo++;
			if (curentLogo > listLogo.Count - 1) {
				ScreenFade.Fade	=	true;
				loadLevel	=	true;
			} else {
				SetLogo();
				next	=	false;
				ScreenFade.Fade	=	false;
			}
		}
	}
	
	void Next() {
		if (curentLogo < listLogo.Count - 1) {
			ScreenFade.Fade	=	true;
		}
		next	=	true;
		time	=	0;
	}
	
	void SetLogo() {
		if (listLogo.Count - 1 >= curentLogo && listLogo[curentLogo] != null)
			rendererMat.material.mainTexture	=	listLogo[curentLogo];
	}
}
