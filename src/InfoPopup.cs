/*
 * Runs a message popup with an OK button and, in yes/no mode, a Cancel button. Start routes the
 * buttons to OnPress and OnCancel, which play the button sound and call the matching delegate,
 * then applies the stored visibility. SetText and SetTextId switch to OK mode, while
 * OpenYesNoPopup switches to yes/no mode; each sets the text and resizes the collider and panel
 * skin around it. ShowHide keeps the chosen visibility in m_bShowAtStart, so a call made before
 * Start is not undone when Start runs.
 */
using UnityEngine;

public class InfoPopup :MonoBehaviour
{
  public SpriteText m_InfoText;
  public BoxCollider m_BoxCollider;
  public PanelSkin m_PanelSkin;
  public UIActionBtn m_PopupButton;
  public UIActionBtn m_CancelButton;
  
  
  public DelegateOnInfoBtnPress OnInfoPopDlg;
  public DelegateOnInfoBtnPress OnCancelInfoPopDlg;  

  public PopupType m_PopType = PopupType.Pop_Ok;
  public bool m_bShowAtStart = true;
  void Start () 
  {  
    if (m_PopupButton != null)
    {
      m_PopupButton.SetValueChangedDelegate(OnPress);
    }
    if (m_CancelButton != null)
    {
      m_CancelButton.SetValueChangedDelegate(OnCancel);
    }
    ShowHide(m_bShowAtStart);
  }

  void Update () 
  {
  }
  void OnDestroy()
  {
    m_InfoText = null;
    m_BoxCollider = null;
    m_PanelSkin = null;
    m_PopupButton = null;
    OnInfoPopDlg = null;
    if (gameObject != null)
    {
      GameObject.Destroy(gameObject);
    }
  }  
  public void SetTextAlignement(SpriteText.Alignment_Type Alignment)
  {
    m_InfoText.SetAlignment(Alignment);
  }
    
  public void SetTextId(string sId)
  {
    m_PopType = PopupType.Pop_Ok;
    LangManager LM = LangManager.GetInstance();
    SetText(LM.GetString(sId));
  }
  public void SetText(string sText)
  {
    m_PopType = PopupType.Pop_Ok;
    if (m_InfoText != null)
    {
      m_InfoText.pixelPerfect = true;
      LangManager.GetInstance().SetText(m_InfoText,sText);
      if ( m_BoxCollider != null)
      {
        // Height is line count times character size times vertical scale. For example, 3 lines of
        // size 20 at scale 1 give 60, and a button 40 high raises it to 140, putting the button at
        // y -30 and the text at y 40.
        float fH = Mathf.RoundToInt(m_InfoText.GetDisplayLineCount() * m_InfoText.characterSize * m_InfoText.transform.localScale.y);
        
        if (m_PopupButton != null)
        {
            fH += m_PopupButton.height *2.0f;
            m_PopupButton.transform.localPosition = new Vector3(0,  -fH/2.0f + m_PopupButton.height,-10);
            m_InfoText.transform.localPosition = new Vector3(0,  m_PopupButton.height,-10);
        }
        // Width is 1.5 times the text width, capped at its maximum; for example, text 200 wide
        // with a maximum of 250 gives 250.
        float fW = Mathf.Min(m_InfoText.maxWidth,m_InfoText.TotalWidth * 1.5f);
        m_BoxCollider.size = new Vector3(fW,fH,m_BoxCollider.size.z);

        if (m_PanelSkin!= null)
        {
          Vector3 vS = m_PanelSkin.GetSize();
          // Only the panel height follows the text here; its width is kept.
          vS.y = fH;
          m_PanelSkin.SetSize(vS);
          m_PanelSkin.Skin();
        }
      }
    }
    // An OK popup never shows Cancel.
    ShowCancelButton(false);
  }
  public void OpenYesNoPopup(string sText)
  {
    m_PopType = PopupType.Pop_YesNo;
    if (m_InfoText != null)
    {
      LangManager.GetInstance().SetText(m_InfoText,sText);
      if ( m_BoxCollider != null)
      {
        float fH = Mathf.RoundToInt(m_InfoText.GetDisplayLineCount() * m_InfoText.characterSize * m_InfoText.transform.localScale.y);
        if (m_PopupButton != null)
        {
            fH += m_PopupButton.height *2.0f;
            // Buttons sit at minus and plus three fifths of their width. For two buttons 100 wide,
            // that puts them at x -60 and 60, leaving 20 between them.
            m_PopupButton.transform.localPosition = new Vector3(-m_PopupButton.width*3.0f/5.0f,  -fH/2.0f + m_PopupButton.height,-10);
            m_InfoText.transform.localPosition = new Vector3(0,  m_PopupButton.height,-10);
        }
        if (m_CancelButton != null)
        {
          m_CancelButton.transform.localPosition = new Vector3(m_CancelButton.width*3.0f/5.0f,  -fH/2.0f + m_CancelButton.height,-10);
          ShowCancelButton(true);
        }
        // The width is at least 2.4 button widths, 240 in that example, which is enough to span
        // both buttons.
        float fW = Mathf.Max(m_PopupButton.width*2.4f,Mathf.Min(m_InfoText.maxWidth,m_InfoText.TotalWidth * 1.5f));
        m_BoxCollider.size = new Vector3(fW,fH,m_BoxCollider.size.z);

        if (m_PanelSkin!= null)
        {
          Vector3 vS = m_PanelSkin.GetSize();
          vS.x = fW;
          vS.y = fH;
          m_PanelSkin.SetSize(vS);
          m_PanelSkin.Skin();
        }
      }
    }
  }
  public void ShowHide(bool bShow)
  {
    m_bShowAtStart = bShow;
    if ( bShow)
    {
      // Showing reparents the popup under the object named Main Camera, when one exists.
      GameObject Cam = GameObject.Find("Main Camera");
      if ( Cam != null)
      {
        Tools.SetParentCamera(gameObject,Cam);
      }
    }
    gameObject.SetActiveRecursively(bShow);
    // Recursive activation also turns the Cancel button on, so an OK popup hides it again, while a
    // yes/no popup leaves it visible.
    switch (m_PopType)
    {
      case PopupType.Pop_Ok:
        ShowCancelButton(false);
      break;
      case PopupType.Pop_YesNo:
      break;
    }
  }
  void ShowCancelButton(bool bShow)
  {
    if ( m_CancelButton != null)
    {
      m_CancelButton.gameObject.SetActiveRecursively(bShow);
    }
  }
  public void OnPress(IUIObject obj)
  {
    MapSpec.PlaySfx(MapAudio.Aud_Btn,false);
    if (OnInfoPopDlg != null)
    {
      OnInfoPopDlg();
    }
  }
  public void OnCancel(IUIObject obj)
  {
    MapSpec.PlaySfx(MapAudio.Aud_Btn,false);
    if (OnCancelInfoPopDlg != null)
    {
      OnCancelInfoPopDlg();
    }    
  }  
}
