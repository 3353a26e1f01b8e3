/*
 * Plays the same splash sequence as SceneLogo, but with renderers placed in the scene instead of
 * textures. SetLogo enables only the current renderer, and after the last one the next scene
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLogoMesh : MonoBehaviour {
	public 	List<Renderer>	listLogo	=	new List<Renderer>();
	
	public	float			pause		=	3f;
	
	private int				curentLogo	=	0;
	
	
	
	
	
	private bool	 		next;
	private	bool				loadLevel;
	private bool			noLogo;
	
	private	float			time;
	
	private	float			timeErrorBreak;
	
	public	string			nexSceneName;
	
	void Awake() {
		useGUILayout	=	false;	
	}

	void Start () {
		SetLogo();
		
		if (listLogo.Count == 0) noLogo = true;
	}
	
	void Update() {
		// With an empty list, the next scene loads on the first Update.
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
	
	void SelectLogo() {
		if (!ScreenFade.Playing) {
			if (Input.anyKeyDown) Next();
		
			time	+=	Time.deltaTime;
		
			if (time >= pause) {
				time	=	0;
				Next();
			}
		
		}
	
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
		// On the last logo no fade starts here; SelectLogo starts the final fade itself.
		if (curentLogo < listLogo.Count - 1) {
			ScreenFade.Fade	=	true;
		}
		next	=	true;
		time	=	0;
	}
	
	void SetLogo() {
		// Every renderer is hidden first so only one logo shows at a time.
		foreach (Renderer re in listLogo) {
			re.enabled	=	false;
		}
		if (listLogo.Count - 1 >= curentLogo && listLogo[curentLogo] != null)
			listLogo[curentLogo].enabled	=	true;
	}
}
