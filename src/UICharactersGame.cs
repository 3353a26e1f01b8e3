/*
 * Game-scene character UI for two slots. When a face is shown it starts 45 units below its resting
 * place and slides up while its dialog is open, then back down when the dialog closes. Slot index
 * is the position value minus 1, so positions are expected to be 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharactersGame : UICharactersBase {

	public static UICharactersGame _this;

	private bool[] showingDialog = new bool[2];
	private bool[] showingFace = new bool[2];
	private RectTransform[] trFace = new RectTransform[2];
	private Vector3[] posFace = new Vector3[2];
	private Vector3[] downPos = new Vector3[2];

	void OnDestroy() {
		_this = null;
	}

	protected override void Awake() {
		// The rest and lowered positions are captured before base.Awake runs.
		_this = this;
		trFace[0] = face[0].rectTransform;
		trFace[1] = face[1].rectTransform;
		posFace[0] = trFace[0].anchoredPosition3D;
		posFace[1] = trFace[1].anchoredPosition3D;
		downPos[0] = posFace[0] - new Vector3(0f, 45f, 0f);
		downPos[1] = posFace[1] - new Vector3(0f, 45f, 0f);
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		buttons[0].text = Localization.GetText("CLICK-TO-CONTINUE");
		buttons[1].text = Localization.GetText("CLICK-TO-CONTINUE");
	}

	protected override void Update() {
		base.Update();
		if (showingFace[0] || showingFace[1]) {
			for (int i = 0; i < 2; i++) {
				if (showingFace[i]) {
					if (showingDialog[i]) {
						// Eases 2·deltaTime of the gap per frame, about 3.3% at 60 fps.
						trFace[i].anchoredPosition3D = Vector3.Lerp(trFace[i].anchoredPosition3D, posFace[i], 2f * Time.deltaTime);
					} else {
						trFace[i].anchoredPosition3D = Vector3.Lerp(trFace[i].anchoredPosition3D, downPos[i], 2f * Time.deltaTime);
					}
				}
			}
		}
	}

	public override void ShowFace(Faces face, UICharactersPosition pos) {
		base.ShowFace(face, pos);
		int I = ((int)pos - 1);
		// Only a face that is not yet showing snaps to the lowered spot, so it slides up; one that
		// is already showing keeps its position.
		if (showingFace[I] == false) {
			trFace[I].anchoredPosition3D = downPos[I];
		}
		showingFace[I] = true;
	}

	public override void HideFace(UICharactersPosition pos) {
		base.HideFace(pos);
		showingFace[((int)pos - 1)] = false;
	}

	public override void ShowDialog(string locTag, UICharactersPosition pos) {
		base.ShowDialog(locTag, pos);
		showingDialog[((int)pos - 1)] = true;
	}
	
	public override void HideDialog(UICharactersPosition pos) {
		base.HideDialog(pos);
		showingDialog[((int)pos - 1)] = false;
	}
}
