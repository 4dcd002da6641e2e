/*
 * Moves the level belt sideways with damped speed and recycles its visuals. Move, which the arrows
 * call each frame, pushes the speed toward one side, and Update applies that speed and lets it
 * decay. Update also re-places the four looping belt pieces and relabels the bag slots each time
 * the position crosses a step. Belt sound starts or stops at a speed of 0.1.
 */
using UnityEngine;

/// <summary>
/// Belt.
/// </summary>
public class Belt : MonoBehaviour, IEditorInitialized
{
    private const float BELT_PIECE_SIZE = 6.4f;
    private const float BAG_SIZE = 2f;
    private const float TOTAL_SIZE = 30f;

    public GameObject[] m_beltPieces;
    public GameObject[] m_bags;
    public float SPEED = 5f;
    public float ACC = 10f;

    public float m_fSpeed;

    private int m_beltIndex;
    private int m_bagIndex;

    private bool m_bMovingBelt;

    private float fSize = 1.5f;

    public void EditorInitialize()
    {
    }

    public void OnEnable()
    {
        // The index does not take the value -1 while x plus the bag count stays above -2, so
        // enabling forces a fresh bag layout.
        m_bagIndex = -1;
    }

    public void OnDisable()
    {
        if (m_bMovingBelt)
        {
            AudioMgr.Get().StopBelt();
        }
    }

    /// <summary>
    /// Determines whether this instance can move the specified belt.
    /// </summary>
    /// <returns><c>true</c> if this instance can move the specified belt; otherwise, <c>false</c>.</returns>
    /// <param name="bRight">If set to <c>true</c> b right.</param>
    public bool CanMove(bool bRight)
    {
        if (transform.localPosition.x < -3f && !bRight)
        {
            return false;
        }
        if (transform.localPosition.x > 28f && bRight)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Move the specified bRight.
    /// </summary>
    /// <param name="bRight">If set to <c>true</c> b right.</param>
    public void Move(bool bRight)
    {
        // With ACC 10 and a 0.02 s frame, each call adds 0.2 toward the pressed side, so reaching
        // full SPEED 5 from rest takes 25 frames.
        m_fSpeed = m_fSpeed + ((!bRight ? -1 : 1) * ACC * Time.deltaTime);
        m_fSpeed = Mathf.Clamp(m_fSpeed, -SPEED, SPEED);
    }

	// Update is called once per frame
	void Update () 
	{
        transform.localPosition = transform.localPosition + 
            new Vector3(m_fSpeed * Time.deltaTime, 0, 0);
        // Friction removes 1.2 × deltaTime of the current speed each frame, so the belt coasts to
        // a stop once Move is no longer called.
        m_fSpeed = m_fSpeed - (m_fSpeed * Time.deltaTime * 1.2f);

        UpdateBelt();
        UpdateBags();

        if (m_bMovingBelt && Mathf.Abs(m_fSpeed) < 0.1f)
        {
            m_bMovingBelt = false;
            AudioMgr.Get().StopBelt();
        }
        else if (Mathf.Abs(m_fSpeed) >= 0.1f)
        {
            m_bMovingBelt = true;
            AudioMgr.Get().MovingBelt(m_fSpeed);
        }
	}

    /// <summary>
    /// Updates the belt.
    /// </summary>
    private void UpdateBelt()
    {
        // The index counts 3.2-unit steps, truncated toward zero. For example, x 10 gives 6.8 /
        // 3.2 = 2, which puts the pieces at -19.2, -12.8, -6.4 and 0 locally, so they shift back
        // as the belt advances.
        int index = (int)((transform.localPosition.x - 3.2f) / 3.2f);
        if (index != m_beltIndex)
        {
            for (int i = 0; i < 4; i++)
            {
                m_beltPieces[i].transform.localPosition = new Vector3(
                    -index*3.2f + (i-2)*BELT_PIECE_SIZE,
                    m_beltPieces[i].transform.localPosition.y,
                    m_beltPieces[i].transform.localPosition.z);
            }
            m_beltIndex = index;
        }
    }

    /// <summary>
    /// Updates the bags.
    /// </summary>
    private void UpdateBags()
    {
        // For example, with 5 bags and x 3 the index is 4: bag 0 sits at -6 showing level 4, and
        // bag 4 sits at 2 showing level 0. Any bag where index minus i is below zero gets hidden.
        int index = (int)((transform.localPosition.x + m_bags.GetLength(0))/2f);
        if (index != m_bagIndex)
        {
            for (int i = 0; i < m_bags.GetLength(0); i++)
            {
                m_bags[i].transform.parent.localPosition = new Vector3(BAG_SIZE - index*BAG_SIZE + i*BAG_SIZE,
                    m_bags[i].transform.parent.localPosition.y, 
                    m_bags[i].transform.parent.localPosition.z);
                m_bags[i].GetComponent<Bag>().SetInfo(index-i);
            }
            m_bagIndex = index;
        }
    }
}
