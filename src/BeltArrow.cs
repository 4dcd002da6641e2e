/*
 * Arrow for one belt direction. Enter lights it only when the belt may move that way, and Exit
 * restores the active or inactive texture. Update polls Belt.CanMove each frame, swaps the texture
 * when the answer changes, and calls Belt.Move while the arrow is lit and movement is allowed.
 */
using UnityEngine;

/// <summary>
/// Belt arrow.
/// </summary>
public class BeltArrow : MonoBehaviour, IEditorInitialized
{
    public Texture m_textureActive;
    public Texture m_textureInactive;
    public Texture m_textureOn;
    [HideInInspector]
    public Material m_material;
    [HideInInspector]
    public Belt m_belt;
    public bool m_bRight;

    private bool m_bOn;
    private bool m_bCanMove;

    public void EditorInitialize()
    {
    }

    void OnEnable()
    {
        // Enabling clears the lit state; until Update polls the belt again, m_bCanMove keeps its
        // last value, which is false on first use.
        Exit();
    }

    /// <summary>
    /// Enter this instance.
    /// </summary>
    public void Enter()
    {
        if (m_bCanMove)
        {
            m_bOn = true;
            m_material.SetTexture("_MainTex", m_textureOn);
        }
    }

    /// <summary>
    /// Exit this instance.
    /// </summary>
    public void Exit()
    {
        m_bOn = false;
        m_material.SetTexture("_MainTex", m_bCanMove ? m_textureActive : m_textureInactive);
    }

	// Update is called once per frame
	void Update () 
	{
        if (m_bCanMove != m_belt.CanMove(m_bRight))
        {
            m_bCanMove = m_belt.CanMove(m_bRight);
            if (m_bCanMove)
            {
                m_material.SetTexture("_MainTex", m_textureActive);
            }
            else
            {
                m_material.SetTexture("_MainTex", m_textureInactive);
            }
        }
        if (m_bOn && m_bCanMove)
        {
            m_belt.Move(m_bRight);
        }
	}
}
