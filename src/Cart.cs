using UnityEngine;

/// <summary>
/// Cart.
/// </summary>
public class Cart : MonoBehaviour, IEditorInitialized
{
    public float FRECUENCY = 1f;
    public GameObject[] m_cartItems = new GameObject[4];
    public float MIN_ANGLEX = -20f;
    public float MAX_ANGLEX = 20f;
    public float MIN_ANGLEY = -20f;
    public float MAX_ANGLEY = 20f;
    public float MIN_ANGLEZ = -20f;
    public float MAX_ANGLEZ = 20f;
    public ShelveProps m_shelveParent;

    private const int MAX_ITEMS = 4;
    private GameObject[] m_listItems;
    private int[] m_listItemsIndex;
    private bool[] m_bItemInCart;
    private bool[] m_bItemGoingToCart;
    private bool m_bCartActive;

    public void EditorInitialize()
    {
    }

    /// <summary>
    /// Whether every listed item is in the cart or on its way there.
    /// </summary>
    /// <returns><c>true</c> if every item is bought or going to the cart, <c>false</c> otherwise.</returns>
    public bool AllItemsBoughtOrGoingToCart()
    {
        // InitCart must run first, because both checks walk the arrays it allocates.
        for (int i = 0; i < m_bItemInCart.GetLength(0); i++)
        {
            // An item counts once it is either in the cart or on its way there.
            if (!m_bItemInCart[i] && !m_bItemGoingToCart[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Whether every listed item is in the cart.
    /// </summary>
    /// <returns><c>true</c> if every item is bought, <c>false</c> otherwise.</returns>
    public bool AllItemsBoughtOk()
    {
        for (int i = 0; i < m_bItemInCart.GetLength(0); i++)
        {
            if (!m_bItemInCart[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Destroys the cart items.
    /// </summary>
    public void DestroyCartItems()
    {
        // This clears all four slots, not only those used by the last list.
        for (int i = 0; i < MAX_ITEMS; ++i)
        {
            while (m_cartItems[i].transform.childCount > 0)
            {
                // DestroyImmediate removes the child at once, so childCount falls and the loop
                // ends. A deferred Destroy would leave childCount unchanged and loop forever.
                DestroyImmediate(m_cartItems[i].transform.GetChild(0).gameObject);
            }
        }
        m_bCartActive = false;
    }

    /// <summary>
    /// Inits the cart.
    /// </summary>
    /// <param name="listItemsIndex">List items index.</param>
    public void InitCart(int[] listItemsIndex)
    {
        // There can be at most four indices, one per cart slot, because each item is parented to
        // m_cartItems at the same index.
        m_listItemsIndex = listItemsIndex;
        m_listItems = new GameObject[listItemsIndex.GetLength(0)];
        m_bItemInCart = new bool[listItemsIndex.GetLength(0)];
        m_bItemGoingToCart = new bool[listItemsIndex.GetLength(0)];
        // Old children are removed before the new items are placed into the same slots.
        DestroyCartItems();
        for (int i = 0; i < listItemsIndex.GetLength(0); i++)
        {
            // Only the remainder after dividing by 1000 picks the prefab, so 2015 selects prefab
            // 15.
            m_listItems[i] = Instantiate(m_shelveParent.GetLoadedPrefabs()[listItemsIndex[i]%1000]) 
                as GameObject;
            m_listItems[i].transform.SetParent(m_cartItems[i].transform, false);
            m_listItems[i].AddComponent<ScaleAnimation>().Animate(-0.2f, 0.1f, 1.5f);
            m_bItemInCart[i] = false;
        }
        m_bCartActive = true;
    }

    /// <summary>
    /// Marks the shopped item as going to the cart.
    /// </summary>
    /// <param name="cartIndex">Cart index.</param>
    public void ShoppedItemGoingToCart(int cartIndex)
    {
        m_bItemGoingToCart[cartIndex] = true;
    }

    /// <summary>
    /// Marks the shopped item as in the cart.
    /// </summary>
    /// <param name="cartIndex">Cart index.</param>
    /// <param name="item">Item.</param>
    public void ShoppedItemIntoCart(int cartIndex, GameObject item)
    {
        m_bItemInCart[cartIndex] = true;
        m_listItems[cartIndex].GetComponent<ScaleAnimation>().StopAnimation();
        // The level finishes only when every item has arrived. Items still on their way do not
        // count.
        if (AllItemsBoughtOk())
        {
            MenuFlowManager.Get().FinishFromPlay();
            AudioMgr.Get().playFinishedOk(gameObject.transform);
        }
    }

    /// <summary>
    /// Rotates the cart items.
    /// </summary>
    private void RotateCartItems()
    {
        Vector3 newAngles = new Vector3();
        // Phase runs from 0 to 1 over FRECUENCY seconds and is then eased by a sine to 0..1. With
        // FRECUENCY 1, at t 0.25 the result is 1, so every angle is at its maximum.
        float time = (Time.time % FRECUENCY) / FRECUENCY;
        time = (Mathf.Sin(time*2*3.1416f) + 1) * 0.5f;
        newAngles.x = Mathf.Lerp(MIN_ANGLEX, MAX_ANGLEX, time);
        newAngles.y = Mathf.Lerp(MIN_ANGLEY, MAX_ANGLEY, time);
        newAngles.z = Mathf.Lerp(MIN_ANGLEZ, MAX_ANGLEZ, time);
        for(int i = 0; i < m_listItemsIndex.GetLength(0); i++)
        {
            // Items already in the cart stop swaying and keep their last rotation. Other slots all
            // share the same angles.
            if (!m_bItemInCart[i])
            {
                m_cartItems[i].transform.localRotation = Quaternion.Euler(newAngles);
            }
        }  
    }

    // Update is called once per frame
    void Update () 
    {
        if (m_bCartActive)
        {
            RotateCartItems();
        }
    }
}
