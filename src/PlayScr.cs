using UnityEngine;

/// <summary>
/// In-game screen: sets up the selected level each time it is enabled, and times the run.
/// </summary>
public class PlayScr : MonoBehaviour
{
    [HideInInspector]
    public float m_time;

    private ConfigData.e_level m_level;

    void OnEnable()
    {
        Cart cart = ConfigData.Get().m_cart;
        ShelveProps shelves = cart.m_shelveParent;
        int nShelves = shelves.GetNShelvesPerCloset();
        int nProps = shelves.GetNPropsPerShelve();
        m_level = ConfigData.Get().m_levelsConfig[SaveData.Get().m_selectedLevel];
        m_time = 0;

        // One int per prop slot in RandomInit's order (closet, shelf, slot): a random prefab on the
        // level's first shelves of its first closets, and -1 elsewhere.
        int[] layout = new int[shelves.GetNClosets() * nShelves * nProps];
        for (int i = 0; i < layout.GetLength(0); i++)
        {
            int shelve = i / nProps;
            bool filled = shelve / nShelves < m_level.nClosets && shelve % nShelves < m_level.nShelves;
            layout[i] = filled ? Random.Range(0, shelves.GetNLoadedProps()) : -1;
        }

        // The shopping list holds different prefabs, each put on a different filled slot as
        // (cart index + 1) * 1000 + prefab.
        int[] list = new int[m_level.nShoppableItems];
        for (int i = 0; i < list.GetLength(0); i++)
        {
            bool taken;
            do
            {
                list[i] = (i + 1) * 1000 + Random.Range(0, shelves.GetNLoadedProps());
                taken = false;
                for (int j = 0; j < i; j++)
                {
                    taken |= list[j] % 1000 == list[i] % 1000;
                }
            } while (taken);

            int slot;
            do
            {
                slot = Random.Range(0, layout.GetLength(0));
            } while (layout[slot] < 0 || layout[slot] >= 1000);
            layout[slot] = list[i];
        }

        shelves.RandomInit(list, layout);
        cart.InitCart(list);
    }

    void Update()
    {
        m_time += Time.deltaTime;
        // Time is up only while some listed item is neither in the cart nor on its way.
        if (m_time > m_level.nSeconds && !ConfigData.Get().m_cart.AllItemsBoughtOrGoingToCart())
        {
            AudioMgr.Get().playTimeOut();
            MenuFlowManager.Get().ReplayFromPlay();
        }
    }
}
