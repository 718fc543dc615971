/*
 * Base map input: reports a zero position and no action by default, starts as player one, and IsIA
 * checks for Ctrl_IA mode.
 */
using UnityEngine;


public class MapController
{
  protected ControllerMode m_CtrlMode = ControllerMode.Ctrl_P1;  
  
  protected float m_LastInputTime = -1;
  
  public MapController()
  {
  }
  public virtual Vector2 GetInputPosition()
  {
    return Vector2.zero;
  }
  public virtual bool IsActionPress()
  {
    return false;
  }
  public void ReSetLastInputTime()
  {
    m_LastInputTime = Time.time;
  }
  public bool IsIA()
  {
    return m_CtrlMode == ControllerMode.Ctrl_IA;
  }
}
