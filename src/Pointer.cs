/*
 * Dwell-to-click pointer that raycasts forward every frame. While the same collider stays hit, it
 * adds up time, calls Interactable.Enter once that object's lagTime has passed, and calls Hit
 * after a further TIME_CLICK seconds. Moving to another collider, or to nothing, resets the timer
 * and sends Exit to the previous object if it was entered. UpdateView grows the dot and shows the
 * background only while counting down on objects that have persistent click listeners.
 */
using UnityEngine;

/// <summary>
/// Pointer.
/// </summary>
public class Pointer : MonoBehaviour, IEditorInitialized
{
    private const float TIME_CLICK = 2f;
    private const float SCALE = 0.2f;
    private const float MINI_POINTER_SCALE = 0.21f;
    private const float POINTER_SCALE_CAP = 0.9f;

    public GameObject m_point;
    public GameObject m_Bg;
    private float m_fTimeOn;
    private GameObject m_hit;
    private bool m_bEntered = false;
    private float m_interactableLagTime;
    private bool m_bHasClick;

    public void EditorInitialize()
    {        
    }

    // Use this for initialization
    void Start ()
    {
        m_fTimeOn = 0;
        m_Bg.transform.localScale = new Vector3(SCALE, SCALE, SCALE);
    }
	
    /// <summary>
    /// Updates the view.
    /// </summary>
    private void UpdateView()
    {
        if (m_fTimeOn <= m_interactableLagTime || !m_bHasClick)
        {
            if (m_Bg.activeSelf)
            {
                m_Bg.SetActive(false);
            }
            // 0.042 equals SCALE × MINI_POINTER_SCALE (0.2 × 0.21), so the resting scale is only
            // reassigned when it differs from that.
            if (m_point.transform.localScale.x != 0.042f)
            {
                m_point.transform.localScale = new Vector3(SCALE, SCALE, SCALE)*MINI_POINTER_SCALE;
            }
        }
        else
        {
            // Scale starts at 0.21 and grows by 0.79 every 2 s after the lag. For example, with
            // lag 0 and 1 s on target it is 0.605, giving 0.121 after SCALE; the 0.9 cap is
            // reached after about 1.75 s.
            float scale = MINI_POINTER_SCALE + (m_fTimeOn - m_interactableLagTime)/2f*0.79f;
            scale = Mathf.Min(scale, POINTER_SCALE_CAP);
            m_point.transform.localScale = new Vector3(scale, scale, scale)*SCALE;
            if (!m_Bg.activeSelf)
            {
                m_Bg.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update () 
	{
        RaycastHit hit = new RaycastHit();
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        // The ray reaches 100 units, and layer mask 256 limits hits to layer index 8.
        bool bIsInteractable = Physics.Raycast(transform.position,fwd,out hit, 100,256);

        if (bIsInteractable && m_hit == hit.collider.gameObject)
        {
            m_fTimeOn += Time.deltaTime;
            if (m_fTimeOn > TIME_CLICK + m_interactableLagTime) 
            {
                m_fTimeOn = 0;
                hit.collider.gameObject.GetComponent<Interactable>().Hit();
                m_bEntered = false;
                m_interactableLagTime = 0;
            }

            // After a Hit, the timer and the entered flag are cleared, so on the next frame the
            // same object is entered again and the click sound replays.
            if (!m_bEntered && m_fTimeOn > m_interactableLagTime)
            {
                m_hit.GetComponent<Interactable>().Enter();
                m_bEntered = true;
                m_bHasClick = m_hit.GetComponent<Interactable>().m_OnClick.GetPersistentEventCount() > 0;
                if (m_bHasClick)
                {
                    AudioMgr.Get().playClick(gameObject);
                }
            }
        }
        else
            if (bIsInteractable)
        {
            m_fTimeOn = 0;                
            if (m_hit != null && m_bEntered)
            {
                m_hit.GetComponent<Interactable>().Exit();
                m_bEntered = false;
                AudioMgr.Get().StopClick();
            }

            // A newly hit collider is only recorded here; its timer starts counting on the next
            // frame.
            m_hit = hit.collider.gameObject;
            m_interactableLagTime = m_hit.GetComponent<Interactable>().lagTime;
        }
        else
        {
            m_fTimeOn = 0;               
            if (m_hit != null && m_bEntered)
            {
                m_hit.GetComponent<Interactable>().Exit();
                m_hit = null;
                m_bEntered = false;
                m_interactableLagTime = 0;
                AudioMgr.Get().StopClick();
            }
        }
        UpdateView();
	}
}
