/*
 * Drives one level bag on the menu belt. SetInfo takes a zero-based level number and shows it
 * one-based on both labels. It then picks one of three looks by comparing the number with the
 * saved last unlocked level. Locked bags hide their stars and labels and leave the Interactable
 * layer, the current level pulses with a scale animation, and earlier levels show their saved
 * stars. ClickedPlay passes the stored level to the saved data before starting play from the menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bag class.
/// </summary>
public class Bag : MonoBehaviour, IEditorInitialized
{
    public Text m_text1;
    public Text m_text2;
    public Image m_button;
    public Image m_star1;
    public Image m_star2;
    public Image m_star3;
    public Sprite m_buttonRegular;
    public Sprite m_buttonActive;
    public Sprite m_buttonLocked;
    public Sprite m_starActive;
    public Sprite m_starInactive;
    public Sprite m_starCurrent;
    public GameObject m_bagMesh;
    public ScaleAnimation m_scaleAnimation;

    /// <summary>
    /// Holds the level from the last SetInfo call; ClickedPlay reads it, so it only means something
    /// once SetInfo has run.
    /// </summary>
    private int m_level;

    public void EditorInitialize()
    {
    }

    /// <summary>
    /// Clicked the play.
    /// </summary>
    public void ClickedPlay()
    {
        SaveData.Get().m_selectedLevel = m_level;
        MenuFlowManager.Get().PreplayFromMenu();
    }

    /// <summary>
    /// Sets the info.
    /// </summary>
    /// <param name="number">Number.</param>
    public void SetInfo(int number)
    {
        int nLastUnlockedLevel = SaveData.Get().GetLastUnlockedLevel();
        m_level = number;

        // A negative number leaves both labels as they were, because the whole parent is hidden
        // instead.
        if (number >= 0)
        {
            m_text1.text = "" + (number + 1);
            m_text2.text = "" + (number + 1);
        }

        if (number < 0)
        {
            transform.parent.gameObject.SetActive(false);
        }
        else
        {
            if (!transform.parent.gameObject.activeSelf)
            {
                transform.parent.gameObject.SetActive(true);
            }
            // For example, with last unlocked level 4, number 6 is locked, 4 is current and 2
            // shows its saved stars.
            if (number > nLastUnlockedLevel)
            {
                SetInfoLocked();
            }
            else if (number == nLastUnlockedLevel)
            {
                SetInfoCurrent();
            }
            else
            {
                SetInfoRegular(SaveData.Get().GetStarLevels(m_level));
            }
        }
    }

    public void SetInfoLocked()
    {
        m_button.sprite = m_buttonLocked;
        ActivateButtonChildren(false);
        m_scaleAnimation.StopAnimation();
    }

    public void SetInfoRegular(int nStars)
    {
        ActivateButtonChildren(true);
        m_button.sprite = m_buttonRegular;
        // Stars fill in order: nStars 2 lights the first two and leaves the third inactive, and 3
        // or more lights all three.
        m_star1.sprite = nStars > 0 ? m_starActive : m_starInactive;
        m_star2.sprite = nStars > 1 ? m_starActive : m_starInactive;
        m_star3.sprite = nStars > 2 ? m_starActive : m_starInactive;
        m_scaleAnimation.StopAnimation();
    }

    public void SetInfoCurrent()
    {
        ActivateButtonChildren(true);
        m_button.sprite = m_buttonActive;
        m_star1.sprite = m_starCurrent;
        m_star2.sprite = m_starCurrent;
        m_star3.sprite = m_starCurrent;
        m_scaleAnimation.Animate(-0.1f, 0.1f, 1.5f);
        m_scaleAnimation.Update();
    }

    private void ActivateButtonChildren(bool bActivate)
    {
        // Moving the mesh to Default takes it off the Interactable layer, so raycasts masked to
        // that layer skip locked bags.
        m_bagMesh.layer = bActivate ? LayerMask.NameToLayer("Interactable") : LayerMask.NameToLayer("Default");
        m_star1.gameObject.SetActive(bActivate);
        m_star2.gameObject.SetActive(bActivate);
        m_star3.gameObject.SetActive(bActivate);
        m_text1.gameObject.SetActive(bActivate);
        m_text2.gameObject.SetActive(bActivate);
    }
}
