/*
 * Builds a vertical pop-up menu for the map scene. Start adds resume, options and quit buttons,
 * plus three debug buttons when the game setting enables the debug menu, then hides the menu. Each
 * AddButton call clones the prefab, wires its callback and text id, appends it and re-runs Resize.
 * Resize stacks the title and buttons downward from a centred top and sizes the collider and panel
 * skin to match. The handlers act through the MapSpec passed to SetMapSpec, and only OnResume
 * checks it for null, so it must be set before the other buttons are pressed.
 */
using System;
using UnityEngine;

public class MenuPopup : MonoBehaviour {
	public UIActionBtn MenuButtonPrefab;

	public SpriteText MenuTitle;

	public BoxCollider m_BoxCollider;

	public PanelSkin m_PanelSkin;

	private MapSpec m_MapSpec;

	/// <summary>
	/// Starts empty and grows by one per AddButton, so Resize lays buttons out in the order they
	/// were added.
	/// </summary>
	private UIActionBtn[] m_BtnArray = new UIActionBtn[0];

	private void Start() {
		AddButton("str_battle_popmenu_btn_continue", new EZValueChangedDelegate(OnResume));
		AddButton("str_battle_popmenu_btn_options", new EZValueChangedDelegate(OnOptions));
		AddButton("str_battle_popmenu_btn_quit", new EZValueChangedDelegate(OnQuit));
		GameSingleton gameSingleton = GameSingleton.Instance;
		if (gameSingleton.m_GameSetting.bIsDebugMenu) {
			AddButton("str_dbgmenu_battle", new EZValueChangedDelegate(OnBattle));
			AddButton("str_dbgmenu_fort", new EZValueChangedDelegate(OnFort));
			AddButton("str_dbgmenu_train", new EZValueChangedDelegate(OnTrain));
		}
		ShowHide(false);
	}

	private void Update() {
	}

	public void ShowHide(bool bIsShow) {
		gameObject.SetActiveRecursively(bIsShow);
	}

	public void AddButton(string sTxtId, EZValueChangedDelegate del) {
		if (this.MenuButtonPrefab != null) {
			UIActionBtn btn = Instantiate(this.MenuButtonPrefab) as UIActionBtn;
			// Reparenting keeps world scale by changing localScale, so the prefab's local scale is
			// saved here and restored after the parent is set.
			Vector3 localScale = btn.transform.localScale;
			btn.gameObject.transform.parent = gameObject.transform;
			btn.transform.localScale = localScale;
			btn.SetValueChangedDelegate(del);
			TranslationScript translation = btn.gameObject.GetComponentInChildren<TranslationScript>();
			if (translation != null) {
				translation.m_sTextID = sTxtId;
			}
			int nCount = this.m_BtnArray.Length;
			Array.Resize(ref this.m_BtnArray, nCount + 1);
			this.m_BtnArray[nCount] = btn;
			this.Resize();
		}
	}

	public void Resize() {
		Vector3 vPos = Vector3.zero;
		if (this.m_BtnArray.Length > 0) {
			float fBtnHeight = this.m_BtnArray[0].height;
			float fRowSpacing = 1.3f;
			float fRowCount = this.m_BtnArray.Length;
			if (this.MenuTitle != null) {
				fRowCount += 1f;
			}
			// The top row sits half the stack's height above zero: with a title and three buttons
			// of height 10 there are 4 rows, y = 3 / 2 * 10 * 1.3 = 19.5, and the rows land at
			// 19.5, 6.5, -6.5 and -19.5.
			vPos.y = (fRowCount - 1f) / 2f * fBtnHeight * fRowSpacing;
			vPos.z = -10f;
			if (this.MenuTitle != null) {
				this.MenuTitle.transform.localPosition = vPos;
				vPos.y -= fRowSpacing * fBtnHeight;
			}
			for (int i = 0; i < this.m_BtnArray.Length; i++) {
				this.m_BtnArray[i].gameObject.transform.localPosition = vPos;
				vPos.y -= fRowSpacing * fBtnHeight;
			}
			if (this.m_BoxCollider != null) {
				float fHeight = fBtnHeight * fRowSpacing * fRowCount;
				// The width can grow but never drops below the collider's current width.
				float fWidth = Mathf.Max(this.m_BtnArray[0].width * fRowSpacing, this.m_BoxCollider.size.x);
				this.m_BoxCollider.size = new Vector3(fWidth, fHeight, this.m_BoxCollider.size.z);
				if (this.m_PanelSkin != null) {
					Vector3 size = this.m_PanelSkin.GetSize();
					size.y = fHeight;
					size.x = fWidth;
					this.m_PanelSkin.SetSize(size);
					this.m_PanelSkin.Skin();
				}
			}
		}
	}

	public void SetMapSpec(MapSpec map) {
		this.m_MapSpec = map;
	}

	public void OnResume(IUIObject obj) {
		MapSpec.PlaySfx(MapAudio.Aud_Btn, false);
		if (this.m_MapSpec != null) {
			this.m_MapSpec.Resume();
		}
	}

	public void OnOptions(IUIObject obj) {
		this.m_MapSpec.CheckSaveBeforeExit();
		MapSpec.PlaySfx(MapAudio.Aud_Btn, false);
		GameSingleton instance = GameSingleton.Instance;
		instance.gameContext.m_FromScene = SceneFrom.From_Map;
		instance.LoadScene("Options");
	}

	public void OnQuit(IUIObject obj) {
		this.m_MapSpec.CheckSaveBeforeExit();
		MapSpec.PlaySfx(MapAudio.Aud_Btn, false);
		GameSingleton instance = GameSingleton.Instance;
		instance.LoadScene("Title");
	}

	public void OnBattle(IUIObject obj) {
		MapSpec.PlaySfx(MapAudio.Aud_Btn, false);
		// The int overload of Random.Range excludes its upper bound, so the second argument is 0
		// to 24.
		this.m_MapSpec.LaunchBattle(-1, UnityEngine.Random.Range(0, 25), false, -1);
		this.ShowHide(false);
	}

	public void OnFort(IUIObject obj) {
		MapSpec.PlaySfx(MapAudio.Aud_Btn, false);
		this.m_MapSpec.LaunchFortAttack(-1, -1, -1);
		this.ShowHide(false);
	}

	public void OnTrain(IUIObject obj) {
		MapSpec.PlaySfx(MapAudio.Aud_Btn, false);
		this.m_MapSpec.LaunchTrainAttack(true);
		this.ShowHide(false);
	}
}
