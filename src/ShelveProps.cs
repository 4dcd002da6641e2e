/*
 * Fills each closet's shelves with prefabs loaded in Start from two Resources folders, placing
 * NPROPS_PER_SHELVE props per shelf along z. Some props are made shoppable. RandomInit walks
 * closets, shelves and slots in that order and consumes one itemsIndexes entry per slot, so it
 * needs closets × shelves × 11 entries and a prior Start.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class ShelveProps : MonoBehaviour, IEditorInitialized {
    const int NPROPS_PER_SHELVE = 11;
    const float PROPS_MARGIN = 0.3f;

    UnityEngine.Object[] m_prefabs;

    public UnityEngine.GameObject[] ShelvePropsParent;
    [HideInInspector]
    public Vector3[] m_shelvesPos;

    int m_shelvePositionIndex;

    public void EditorInitialize(){
        
    }




    public UnityEngine.Object[] GetLoadedPrefabs() {return m_prefabs;}

    public int GetNLoadedProps() {
        return m_prefabs.GetLength(0);
    }

    public int GetNClosets() {
        return ShelvePropsParent.GetLength(0);
    }

    public int GetNShelvesPerCloset() {
        return m_shelvesPos.GetLength(0);
    }

    public int GetNPropsPerShelve() { return NPROPS_PER_SHELVE; }


    /// <summary>
    /// Linear search returning the first position of itemIndex in indexes, or -1 if it is absent.
    /// </summary>
    int IndexExist(int itemIndex, int[] indexes) {
        for (int i = 0; i < indexes.GetLength(0); i++) {
            if (indexes[i] == itemIndex)
                return i;
        }
        return -1;
    }
	
    public void DestroyItems(){
        for (int k = 0; k < ShelvePropsParent.GetLength(0); k++) {
            DestroyChildren(ShelvePropsParent[k]);
        }
    }
    /* Each item must have a position allocated */
    public void RandomInit(int[] chosenItems, int[] itemsIndexes) {
        // Half-turn about y, applied below to props in closets on the negative-x side.
        Quaternion rotation = Quaternion.Euler(0, 180, 0);
        int itemIndex = 0;

        for (int closet = 0; closet < ShelvePropsParent.GetLength(0); closet++) {
            DestroyChildren(ShelvePropsParent[closet]);

            for (int p = 0; p < m_shelvesPos.GetLength(0); p++) {
                for (int j = 0; j < NPROPS_PER_SHELVE; j++) {
                    /* This math is to distribute the props evenly. */
                    int cartIndex=0;
                    bool shoppable = false;
                    // Values of 1000 or more are shoppable, with cart slot value/1000 - 1 and
                    // prefab value % 1000. Negative values leave the slot empty. For example, 2017
                    // gives cart slot 1 and prefab 17.
                    int itemIndexLocal = itemsIndexes[itemIndex];
                    // Integer division makes NPROPS_PER_SHELVE/2 equal 5, so slots 0..10 sit at z
                    // offsets from -1.5 to +1.5 in steps of 0.3.
                    float z = (j - NPROPS_PER_SHELVE / 2) * PROPS_MARGIN;


                    if( itemIndexLocal >= 1000 ) {
                        shoppable = true;
                        cartIndex = (itemIndexLocal/1000)-1;
                        itemIndexLocal %= 1000;
                    }

                    if( itemIndexLocal >= 0 ) {
                        GameObject go = Instantiate(m_prefabs[itemIndexLocal]) as GameObject;
                        go.transform.position = ShelvePropsParent[closet].transform.position + go.transform.localPosition + m_shelvesPos[p] + new Vector3(0, 0, z);
                        if (ShelvePropsParent[closet].transform.position.x < 0) {
                            go.transform.rotation *= rotation;
                        }
                        // SetParent keeps the world position just computed.
                        go.transform.SetParent(ShelvePropsParent[closet].transform);


                        if(shoppable){
                            MakeInteractable(go, cartIndex);
                        }
                        
                    }
                    itemIndex++;
                }
            }
        }
    }
    /// <summary>
    /// Adds a collider and an Interactable on the Interactable layer, and makes entering the
    /// interactable call Shopped. cartIndex picks the cart slot the item flies to.
    /// </summary>
    void MakeInteractable(GameObject prop, int cartIndex){
        prop.AddComponent<BoxCollider>();
        Interactable i = prop.AddComponent<Interactable>();
        ShoppableItem s = prop.AddComponent<ShoppableItem>();
        i.lagTime = 0.5f;
        s.Initialize(cartIndex);

        

        prop.layer = LayerMask.NameToLayer("Interactable");
        i.m_OnEnter.AddListener(() => {
            s.Shopped();
        });
    }


    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays constant in this loop and
    /// every child is visited.
    /// </summary>
    void DestroyChildren(GameObject shelves) {
        for (int child = 0; child < shelves.transform.childCount; child++) {
            Destroy(shelves.transform.GetChild(child).gameObject);
        }

    }

    void Start() {
        // The first folder's prefabs take the lowest indexes and the second follow, so the prefab
        // indexes passed to RandomInit depend on this order.
        UnityEngine.Object[] resources1 = Resources.LoadAll("SMGP_PRE_256");
		UnityEngine.Object[] resources2 = Resources.LoadAll("SGP_Prefabs/SGP_PRE_256");
		m_prefabs = new UnityEngine.Object[resources1.Length+resources2.Length];
		for( int i=0; i<resources1.Length; i++ )
			m_prefabs[i] = resources1[i];
		for( int i=0; i<resources2.Length; i++ )
			m_prefabs[resources1.Length+i] = resources2[i];
    }

    void Update() {

    }


}
