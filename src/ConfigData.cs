/*
 * Singleton holding scene references hidden from the inspector (level menu, finish, play, replay
 * and in-game roots, plus the cart) and a per-level table built in Awake. Other scripts reach
 * these through ConfigData.Get(). Toggling the screen objects is done elsewhere.
 */
using UnityEngine;


public class ConfigData : Singleton<ConfigData>, IEditorInitialized
{

    [HideInInspector]
    public GameObject m_scrLevelMenu;
    [HideInInspector]
    public GameObject m_scrFinish;
    [HideInInspector]
    public GameObject m_scrPlay;
    [HideInInspector]
    public GameObject m_scrReplay;
    [HideInInspector]
    public GameObject m_ingame;

    [HideInInspector]
    public Cart m_cart;

    /// <summary>
    /// The table built in Awake has exactly this many rows, so level indexes 0 to 29 are valid.
    /// </summary>
    public const int NLEVELS = 30;
    public e_level[] m_levelsConfig;
    /// <summary>
    /// One level row: closets and shelves to fill, shoppable items to place, and the time limit in
    /// seconds.
    /// </summary>
    public class e_level
    {
        public int nClosets;
        public int nShelves;
        public int nShoppableItems;
        public int nSeconds;

        public e_level(int _nClosets, int _nShelves, int _nShoppableItems, int _nSeconds)
        {
            nClosets = _nClosets;
            nShelves = _nShelves;
            nShoppableItems = _nShoppableItems;
            nSeconds = _nSeconds;
        }
    }


    public void EditorInitialize()
    {

    }
    /// <summary>
    /// The table exists only after Awake has run. Code reading m_levelsConfig earlier, such as
    /// another object's Awake, would find it null.
    /// </summary>
    void Awake()
    {
        //    Nº Closets    |   Levels  |   Nº Items   Nº Seconds
        m_levelsConfig = new e_level[] 
		{
			new e_level(1,1,1,120),
			new e_level(2,2,1,100),
			new e_level(3,3,1,120),
			new e_level(4,3,1,110),
			new e_level(4,2,2,110),
			new e_level(4,3,2,110),
			new e_level(10,2,1,110),
			new e_level(6,3,2,100),
			new e_level(8,2,2,100),
			new e_level(10,3,1,30),
			new e_level(8,3,2,130),
			new e_level(10,2,2,130),
			new e_level(4,3,3,130),
			new e_level(10,3,3,160),
			new e_level(10,3,2,140),
			new e_level(10,3,1,30),
			new e_level(6,3,4,130),
			new e_level(10,3,2,100),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
			new e_level(10,3,3,130),
		};
    }
}
