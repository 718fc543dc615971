/// <summary>
/// Base for an enemy's scripted behaviour, holding the enemy and the time the current action
/// started, with an empty UpdateActions for subclasses. OnPause pauses the enemy's animation only
/// if it was running and remembers that. OnResume restarts only such an animation and moves the
/// start time forward by the pause length, so elapsed action time leaves out the pause.
/// </summary>
public class EnemyActions
{
    protected float m_fActionStartTime;
    protected bool m_bWasAnimating;

    protected Enemy m_enemyBase;

    public EnemyActions(Enemy enemy)
    {
        m_enemyBase = enemy;
    }

    //////////////
    public virtual void Destroy()
    {
        m_fActionStartTime = 0.0f;
        m_bWasAnimating = false;
        m_enemyBase = null;
    }

    //////////////
    public virtual void UpdateActions()
    {
    }

    //////////////

    public virtual void OnPause()
    {
        if (m_enemyBase != null)
        {
            if (m_enemyBase.IsAnimating())
            {
                m_bWasAnimating = true;
                m_enemyBase.OnPause();
            }
        }
    }

    public virtual void OnResume()
    {
        if (m_enemyBase != null)
        {
            if (m_bWasAnimating)
            {
                m_bWasAnimating = false;
                m_enemyBase.OnResume();
            }
        }

        float fpauseTime = Engine.Instance.GetPauseTime();
        // Example: an action started at 10 s with a 3 s pause now counts from 13 s. This shift
        // happens even when m_enemyBase is null.
        m_fActionStartTime += fpauseTime;
    }
}
