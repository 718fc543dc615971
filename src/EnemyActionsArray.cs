/// <summary>
/// Base for behaviour over a group of enemies, with a count that Destroy clears and an empty
/// update.
/// </summary>
public class EnemyActionsArray
{
    protected int m_nEnemyCount;

    public EnemyActionsArray()
    {
    }

    //////////////
    public virtual void Destroy()
    {
        m_nEnemyCount = 0;
    }

    //////////////
    public virtual void UpdateActions()
    {
    }
}
