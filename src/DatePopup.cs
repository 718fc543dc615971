/*
 * Shows the current month and year and which side's turn it is. SetDateAnim replaces the month
 * text with a date animation, and Update swaps the text back once that animation stops.
 */
using UnityEngine;

public class DatePopup :MonoBehaviour
{
  public SpriteText m_StMonth;
  public SpriteText m_StYear;
  public PackedSprite m_PsFlagTurn;
  public PackedSprite m_DateAnim;
  bool m_bDateAnimPlay = false;
  void Start ()
  {
    if (m_DateAnim != null)
    {
      m_DateAnim.gameObject.SetActiveRecursively(false);
    }
  }
	
	void Update () 
  {
    // The flag is set only by SetDateAnim, which has already used m_DateAnim.
    if (m_bDateAnimPlay  && !m_DateAnim.IsAnimating())
    {
      m_DateAnim.gameObject.SetActiveRecursively(false);
      m_StMonth.gameObject.SetActiveRecursively(true);
      m_bDateAnimPlay = false;
    }
  }
  void OnDestroy()
  {
    m_StMonth = null;
    m_StYear = null;
    m_PsFlagTurn= null;
  }
  public void SetDate(int nDate)
  {
    // Index 0 is the month text and 1 the year.
    string[] sDate = Tools.GetMonthYearTextOfDate(nDate);
    if (m_StMonth != null)
    {
      LangManager.GetInstance().SetText(m_StMonth,sDate[0]);
    }
    if (m_StYear != null)
    {
      LangManager.GetInstance().SetText(m_StYear,sDate[1]);
    }
  }
  public void SetDateAnim()
  {
    m_DateAnim.gameObject.SetActiveRecursively(true);
    m_StMonth.gameObject.SetActiveRecursively(false);
    m_DateAnim.PlayAnim(0);
    m_bDateAnimPlay = true;
  }
  public void SetTurn(ARMY_SIDE As)
  {
    if (m_PsFlagTurn!= null)
    {
      if (As==ARMY_SIDE.AS_North)
      {
        // Both sides use animation 0: North plays it backwards, any other side forwards.
        m_PsFlagTurn.PlayAnimInReverse(0);
      }
      else
      {
        m_PsFlagTurn.PlayAnim(0);
      }
    }
  }
}
