/*
 * Sets up one train wagon sprite. Init positions it horizontally and picks a fixed table of window
 * positions for its type. It then draws a random, sorted set of distinct windows, capped by
 * ATT_Engine.m_nEnemyByWagonMax, which GetWindow exposes by rank. GetX and GetY turn the sprite
 * offset back into screen coordinates, SetPosX moves the transform, and Destroy drops the arrays.
 * Init must run before the window getters return anything but null.
 */
using UnityEngine;

public class ATT_Wagon : MonoBehaviour
{
	/// <summary>
	/// Values are cast from the int passed to Init, so member order fixes the mapping. On a first
	/// Init, a value outside these six matches no case and leaves the wagon with zero windows.
	/// </summary>
	public enum WAGON_TYPE
	{
		WT_LOCO = 0,	// la loco
		WT_GOODS,		// marchandise
		WT_CATTLE,		// bétail
		WT_PASSENGERS,	// passagers
		WT_ARMY,		// militaire
		WT_COAL			// charbon
	}
	
	private PackedSprite		m_sprites = null;
	private WAGON_TYPE			m_nType;
	private ATT_Window[]		m_windowArray = null;
	private int					m_nWindowCount;
	/// <summary>
	/// Holds indices into m_windowArray for the chosen windows, sorted ascending. The argument of
	/// GetWindow is a position in this array, not a window index.
	/// </summary>
	private int[]				m_nWindowIdxArray;
	private int					m_nNumWagon		= -1;
	
	public void		Init(float fPosX, int nNumWagon, int nTypeWagon)
	{
		m_sprites = GetComponent<PackedSprite>();

		if (m_sprites != null)
			m_sprites.offset.x = fPosX - Tools.GetSuperCameraScreenWidth() * 0.5f;
		
		m_nNumWagon = nNumWagon;
		
		m_nType = (WAGON_TYPE)nTypeWagon;
		
		switch (m_nType)
		{
			case WAGON_TYPE.WT_LOCO:
				m_nWindowCount = 0;
				m_windowArray = null;
				break;
			case WAGON_TYPE.WT_GOODS:
				m_nWindowCount = 6;
				m_windowArray = new ATT_Window[m_nWindowCount];
				m_windowArray[0] = new ATT_Window(0, new Vector2(135f, 232f));
				m_windowArray[1] = new ATT_Window(1, new Vector2(315f, 267f));
				m_windowArray[2] = new ATT_Window(2, new Vector2(430f, 245f));
				m_windowArray[3] = new ATT_Window(3, new Vector2(610f, 235f));
				m_windowArray[4] = new ATT_Window(4, new Vector2(700f, 251f));
				m_windowArray[5] = new ATT_Window(5, new Vector2(900f, 248f));
				break;
			case WAGON_TYPE.WT_CATTLE:
				m_nWindowCount = 4;
				m_windowArray = new ATT_Window[m_nWindowCount];
				m_windowArray[0] = new ATT_Window(0, new Vector2(170f, 195f));
				m_windowArray[1] = new ATT_Window(1, new Vector2(445f, 195f));
				m_windowArray[2] = new ATT_Window(2, new Vector2(600f, 195f));
				m_windowArray[3] = new ATT_Window(3, new Vector2(825f, 195f));
				break;
			case WAGON_TYPE.WT_PASSENGERS:
				m_nWindowCount = 10;
				m_windowArray = new ATT_Window[m_nWindowCount];
				m_windowArray[0] = new ATT_Window(0, new Vector2(150f, 180f));
				m_windowArray[1] = new ATT_Window(1, new Vector2(215f, 150f));
				m_windowArray[2] = new ATT_Window(2, new Vector2(303f, 150f));
				m_windowArray[3] = new ATT_Window(3, new Vector2(390f, 150f));
				m_windowArray[4] = new ATT_Window(4, new Vector2(475f, 150f));
				m_windowArray[5] = new ATT_Window(5, new Vector2(560f, 150f));
				m_windowArray[6] = new ATT_Window(6, new Vector2(650f, 150f));
				m_windowArray[7] = new ATT_Window(7, new Vector2(733f, 150f));
				m_windowArray[8] = new ATT_Window(8, new Vector2(820f, 150f));
				m_windowArray[9] = new ATT_Window(9, new Vector2(890, 180f));
				break;
			case WAGON_TYPE.WT_ARMY:
				m_nWindowCount = 6;
				m_windowArray = new ATT_Window[m_nWindowCount];
				m_windowArray[0] = new ATT_Window(0, new Vector2(370f, 150f));
				m_windowArray[1] = new ATT_Window(1, new Vector2(427f, 150f));
				m_windowArray[2] = new ATT_Window(2, new Vector2(485f, 150f));
				m_windowArray[3] = new ATT_Window(3, new Vector2(770f, 150f));
				m_windowArray[4] = new ATT_Window(4, new Vector2(830f, 150f));
				m_windowArray[5] = new ATT_Window(5, new Vector2(890f, 150f));
				break;
			case WAGON_TYPE.WT_COAL:
				m_nWindowCount = 6;
				m_windowArray = new ATT_Window[m_nWindowCount];
				m_windowArray[0] = new ATT_Window(0, new Vector2(215f, 248f));
				m_windowArray[1] = new ATT_Window(1, new Vector2(320f, 248f));
				m_windowArray[2] = new ATT_Window(2, new Vector2(425f, 248f));
				m_windowArray[3] = new ATT_Window(3, new Vector2(590f, 248f));
				m_windowArray[4] = new ATT_Window(4, new Vector2(710f, 248f));
				m_windowArray[5] = new ATT_Window(5, new Vector2(845f, 248f));
				break;
		};
		
		if (m_nWindowCount > 0)
		{
			for (int nWindow = 0; nWindow < m_nWindowCount; nWindow++)
			{
				// Here the flag marks windows already picked, so every window starts unpicked
				// before the draw below.
				m_windowArray[nWindow].m_bIsFree = false;
				
				// Shifts every table position down by 135 in y, so a passenger window listed at y
				// 150 ends at 15.
				m_windowArray[nWindow].m_v2Position.y -= 135;
			}
			// Never asks for more windows than the wagon has, so the rejection loop below always
			// ends. A cattle wagon (4 windows) with a cap of 3 picks 3 distinct indices.
			int nWindowMax = Mathf.Min(ATT_Engine.m_nEnemyByWagonMax, m_nWindowCount);
			
			m_nWindowIdxArray = new int[nWindowMax];
			int nIdx = 0;
			for (int nWindow = 0; nWindow < nWindowMax; nWindow++)
			{
				// Redraws until it hits an unpicked window. The upper bound of Random.Range is
				// exclusive for ints, so indices stay in 0..count-1.
				do
				{
					nIdx = Random.Range(0, m_nWindowCount);
				}
				while (m_windowArray[nIdx].m_bIsFree == true);
				
				m_nWindowIdxArray[nWindow] = nIdx;
				
				m_windowArray[nIdx].m_bIsFree = true;
			}
			
			// Sorting makes GetWindow ranks follow the tables' increasing x. Picks 3, 0, 2 become
			// {0, 2, 3}, so on a cattle wagon GetWindow(1) returns the window at x 600.
			System.Array.Sort(m_nWindowIdxArray);
		}
	}
	
	/// <summary>
	/// Only clears references and leaves the GameObject and its components as they are. Afterwards
	/// GetWindow returns null.
	/// </summary>
	public void Destroy()
	{
		m_sprites = null;
		
		if (m_windowArray != null)
		{
			for (int i = 0; i < m_windowArray.Length; i++)
			{
				m_windowArray[i] = null;
			}
			m_windowArray = null;
		}
		m_nWindowIdxArray = null;
	}
	
	public float	GetX()
	{
		if (m_sprites != null)
			return m_sprites.offset.x + Tools.GetSuperCameraScreenWidth() * 0.5f + transform.localPosition.x;
		
		return 0;
	}
	
	public float	GetY()
	{
		// Init never sets offset.y, so this is the sprite's own y offset recentred, plus the
		// transform's y.
		if (m_sprites != null)
			return m_sprites.offset.y + Tools.GetSuperCameraScreenHeight() * 0.5f + transform.localPosition.y;
		
		return 0;
	}
	
	public int		GetNumWagon() { return m_nNumWagon; }
	
	public int		GetWindowCount() { return m_nWindowCount; }
	
	public WAGON_TYPE	GetWagonType() { return m_nType; }
	
	public bool		IsWagonWithoutWindows()
	{
		// True for the goods and coal types only; it does not look at the window count.
		return m_nType == WAGON_TYPE.WT_GOODS || m_nType == WAGON_TYPE.WT_COAL;
	}
	
	public ATT_Window	GetWindow(int nNumWindow)
	{
		// An out-of-range rank, or a wagon whose index array was never built (a loco), gives null.
		if (m_nWindowIdxArray != null && nNumWindow >= 0 && nNumWindow < m_nWindowIdxArray.Length)
		{
			int nIdx = m_nWindowIdxArray[nNumWindow];
			
			return GetWindowByIdx(nIdx);
		}
		
		return null;
	}
	
	private ATT_Window	GetWindowByIdx(int nWindowIdx)
	{
		// The bounds use m_nWindowCount, which equals the array length for each type set up in
		// Init.
		if (m_windowArray != null && nWindowIdx >= 0 && nWindowIdx < m_nWindowCount)
			return m_windowArray[nWindowIdx];
		
		return null;
	}
	
	public void		SetPosX(float fPosX)
	{
		// Vector3 is a struct, so the copy is edited and written back; only x changes.
		Vector3 pos = transform.localPosition;
		
		pos.x = fPosX;
		
		transform.localPosition = pos;
	}
}

// *******************************************
// The ATT_Window class ...
// *******************************************
public class	ATT_Window
{
	/// <summary>
	/// Index of the window within its wagon's table, equal to its slot in m_windowArray.
	/// </summary>
	public int 		m_nNumInWagon;
	public Vector2		m_v2Position	= Vector2.zero;
	/// <summary>
	/// Init sets this to false for every window, then to true for the picked ones. After Init it
	/// therefore means the window was selected.
	/// </summary>
	public bool			m_bIsFree		= true;
	  
	public			ATT_Window(int nNum, Vector2 v2Pos)
	{
		m_nNumInWagon = nNum;
		m_v2Position = v2Pos;
		m_bIsFree = true;
	}
}
