using UnityEngine;

[System.Serializable]
public class GoldArmyInfo
{
    public PackedSprite PsFlag;
    public SpriteText GoldLabel;
    public PackedSprite[] PsBonusArray;
}

/**
 * @class ArmyGoldPopup
 * @brief PopUp.
 */
public class ArmyGoldPopup : MonoBehaviour
{
	public GoldArmyInfo[] m_ArmyInfoArray = new GoldArmyInfo[0];
	private PopupOpenAnim m_PopupAnim = new PopupOpenAnim();
	
	public ArmyGoldPopup()
	{
	}
	
	private void Start()
	{
        m_PopupAnim.SetOpenPosition(gameObject.transform.position);

		// We must place the close position off the screen
		Vector3 vPos = gameObject.transform.position;
		BoxCollider bc = GetComponentInChildren<BoxCollider>();
		if(bc!=null)
		{
			// Only y changes for the close position, set to 384 plus the collider height. Without
			// a collider the close position equals the open one.
			vPos.y = 384f+bc.size.y;
		}
		m_PopupAnim.SetClosePosition(vPos);
		
		// The popup starts in the open state.
		gameObject.transform.position = m_PopupAnim.SetState(POPUP_ANIM_STATE.POPST_OPEN);

        // Init bonus items visibility
        for (int i = 0; i < m_ArmyInfoArray.Length; ++i)
        {
            MaskBonus(i);
        }
    }
	
	private void Update()
	{
		Vector3 vPos = new Vector3();

		if (m_PopupAnim.UpdatePosition(ref vPos))
		{
			gameObject.transform.position = vPos;
		}
	}

    /**
     * @fn	Set animation state.
     * @param 	state New state of animation.
     */
	public void SetState(POPUP_ANIM_STATE state)
	{
		gameObject.transform.position = m_PopupAnim.SetState(state);
	}

    /**
     * @fn	Set popup infos.
     * @param 	nArmyId		army id.
     * @param 	nGold		gold amount in this armu.
     */
    public void SetInfos(int nArmyId, int nGold)
    {
        // Ids at or past the array length are ignored.
        if (nArmyId < m_ArmyInfoArray.Length)
        {
            m_ArmyInfoArray[nArmyId].PsFlag.PlayAnim(nArmyId);

            m_ArmyInfoArray[nArmyId].GoldLabel.pixelPerfect = true; // To have letter spacing on HD
            LangManager.GetInstance().SetText(m_ArmyInfoArray[nArmyId].GoldLabel, nGold.ToString()+"x");
        }
    }

    /**
     * @fn	Add a bonus item.
     * @param 	nArmyId		Army Id
     * @param 	Si			item id
     */
    public void AddBonus(int nArmyId, ShopItemList Si)
    {
        // Anim 0 is the umbrella, and every other item type uses anim 1.
        int nBonusAnimId = Si == ShopItemList.SI_Umbrella ? 0 : 1;

        // Slots fill from the front and each item type appears at most once. If every slot is
        // active and none matches, nothing is added. This relies on UseBonus keeping active slots
        // contiguous.
        for (int i = 0; i < m_ArmyInfoArray[nArmyId].PsBonusArray.Length; ++i)
        {
            PackedSprite BonusItem = m_ArmyInfoArray[nArmyId].PsBonusArray[i];

            if (BonusItem.gameObject.active)
            {
                // Check if we already have an item of same type
                if (m_ArmyInfoArray[nArmyId].PsBonusArray[i].CurAnimIndex == nBonusAnimId)
                {
                    // If yes, add nothing and stop
                    return;
                }
            }
            else
            {
                // If no, activate item and plays anim
                BonusItem.gameObject.SetActiveRecursively(true);
                
                BonusItem.PlayAnim(nBonusAnimId);

                return;
            }
        }
    }

    /**
     * @fn	Remove a bonus item.
     * @param 	nArmyId		Army Id
     * @param 	Si			item id
     */
    public void UseBonus(int nArmyId, ShopItemList Si)
    {
        int nBonusAnimId = Si == ShopItemList.SI_Umbrella ? 0 : 1;

        int nItemToCopyIndex = -1;
        // The matching item and every slot after it take the next active slot's anim, and the last
        // active slot is hidden, so active slots stay packed at the front. For example, [umbrella,
        // other] after using the umbrella becomes [other, hidden].
        for (int i = 0; i < m_ArmyInfoArray[nArmyId].PsBonusArray.Length; ++i)
        {
            if (m_ArmyInfoArray[nArmyId].PsBonusArray[i].gameObject.active && m_ArmyInfoArray[nArmyId].PsBonusArray[i].CurAnimIndex == nBonusAnimId)
            {
                // Found item
                nItemToCopyIndex = i;
            }

            if (nItemToCopyIndex != -1)
            {
                // Swap with next item if it exists and is visible
                int nNextIndex = i + 1;
                if (nNextIndex < m_ArmyInfoArray[nArmyId].PsBonusArray.Length && m_ArmyInfoArray[nArmyId].PsBonusArray[nNextIndex].gameObject.active)
                {
                    m_ArmyInfoArray[nArmyId].PsBonusArray[i].PlayAnim(m_ArmyInfoArray[nArmyId].PsBonusArray[nNextIndex].CurAnimIndex);
                } else // mask item
                {
                    m_ArmyInfoArray[nArmyId].PsBonusArray[i].gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    /**
     * @fn	Mask all bonus item.
     * @param 	nArmyId		Army Id.
     */
    public void MaskBonus(int nArmyId)
    {
        // Mask all items
        for (int i = 0; i < m_ArmyInfoArray[nArmyId].PsBonusArray.Length; ++i)
        {
            m_ArmyInfoArray[nArmyId].PsBonusArray[i].gameObject.SetActiveRecursively(false);
        }
    }
}
