using System;
using UnityEngine;

public class MenuPopup : MonoBehaviour {
	public UIActionBtn MenuButtonPrefab;

	public SpriteText MenuTitle;

	public BoxCollider m_BoxCollider;

	public PanelSkin m_PanelSkin;

	private MapSpec m_MapSpec;

	private UIActionBtn[] m_BtnArray = new UIActionBtn[0];

	public MenuPopup() {
	}

	private void Start() {
		AddButton("str_battle_popmenu_btn_continue", new EZValueChangedDelegate(OnResume));
		AddButton("str_battle_popmenu_btn_options", new EZValueChangedDelegate(OnOptions));
		AddButton("str_battle_popmenu_btn_quit", new EZValueChangedDelegate(OnQuit));
		GameSingleton gameSingleton = GameSingleton.Instance;
		bool flag = gameSingleton.m_GameSetting.bIsDebugMenu;
		if (flag) {
			AddButton("str_dbgmenu_battle", new EZValueChangedDelegate(OnBattle));
			AddButton("str_dbgmenu_fort", new EZValueChangedDelegate(OnFort));
			AddButton("str_dbgmenu_train", new EZValueChangedDelegate(OnTrain));
		}
		// Hidden only after all buttons exist, since the recursive deactivation must also reach
		// the new children.
		ShowHide(false);
	}

	private void Update() {
	}

	public void ShowHide(bool bIsShow) {
		base.gameObject.SetActiveRecursively(bIsShow);
	}

	public void AddButton(string sTxtId, EZValueChangedDelegate del) {
		bool flag = this.MenuButtonPrefab != null;
		if (flag) {
			UIActionBtn uIActionBtn = UnityEngine.Object.Instantiate(this.MenuButtonPrefab) as UIActionBtn;
			// Reparenting keeps the world transform and changes localScale, so the prefab's scale
			// is captured here and restored afterwards.
			Vector3 localScale = uIActionBtn.transform.localScale;
			uIActionBtn.gameObject.transform.parent = base.gameObject.transform;
			uIActionBtn.transform.localScale = localScale;
			uIActionBtn.SetValueChangedDelegate(del);
			TranslationScript componentInChildren = uIActionBtn.gameObject.GetComponentInChildren<TranslationScript>();
			bool flag2 = componentInChildren != null;
			if (flag2) {
				componentInChildren.m_sTextID = sTxtId;
			}
			int num = this.m_BtnArray.Length;
			Array.Resize<UIActionBtn>(ref this.m_BtnArray, num + 1);
			this.m_BtnArray[num] = uIActionBtn;
			// The layout is rebuilt on every add, so each call repositions every button added so
			// far.
			this.Resize();
		}
	}

	public void Resize() {
		Vector3 vector = Vector3.zero;
		bool flag = this.m_BtnArray.Length > 0;
		if (flag) {
			// Every row uses the first button's height and width, so all buttons are assumed to
			// share one size.
			float num = this.m_BtnArray[0].height;
			float num2 = 1.3f;
			float num3 = (float)this.m_BtnArray.Length;
			bool flag2 = this.MenuTitle != null;
			if (flag2) {
				num3 += 1f;
			}
			// Top row's y so that the column is centred on the origin. With a title, 3 buttons and
			// height 40, 4 rows start at (4 - 1) / 2 * 40 * 1.3 = 78 and step down by 52 to -78.
			vector.y = (num3 - 1f) / 2f * num * num2;
			vector.z = -10f;
			bool flag3 = this.MenuTitle != null;
			if (flag3) {
				this.MenuTitle.transform.localPosition = vector;
				vector.y -= num2 * num;
			}
			for (int i = 0; i < this.m_BtnArray.Length; i++) {
				this.m_BtnArray[i].gameObject.transform.localPosition = vector;
				vector.y -= num2 * num;
			}
			bool flag4 = this.m_BoxCollider != null;
			if (flag4) {
				// Collider height spans every row including the title, e.g. 4 rows of height 40
				// give 4 * 40 * 1.3 = 208.
				float num4 = num * num2 * num3;
				// Width only ever grows: an existing collider wider than 1.3 button widths keeps
				// its width.
				float num5 = Mathf.Max(this.m_BtnArray[0].width * num2, this.m_BoxCollider.size.x);
				this.m_BoxCollider.size = new Vector3(num5, num4, this.m_BoxCollider.size.z);
				bool flag5 = this.m_PanelSkin != null;
				if (flag5) {
					Vector3 size = this.m_PanelSkin.GetSize();
					size.y = num4;
					size.x = num5;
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
		bool flag = this.m_MapSpec != null;
		if (flag) {
			this.m_MapSpec.Resume();
		}
	}

	public void OnOptions(IUIObject obj) {
		// The save check runs before the scene load that leaves the map.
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
		// The integer overload of Random.Range excludes its upper bound, giving 0 to 24.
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
