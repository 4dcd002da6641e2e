using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Interactable.
/// </summary>
public class Interactable : MonoBehaviour
{
    public ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
    public ButtonEnterEvent m_OnEnter = new ButtonEnterEvent();
    public ButtonExitEvent m_OnExit = new ButtonExitEvent();

    [System.Serializable]
    public class ButtonClickedEvent : UnityEvent {}
    [System.Serializable]
    public class ButtonEnterEvent : UnityEvent {}
    [System.Serializable]
    public class ButtonExitEvent : UnityEvent {}

    /// <summary>
    /// These are extra seconds of gaze before Enter fires and before the click timer counts. The
    /// pointer reads this when it first hits the object.
    /// </summary>
    [HideInInspector]
    public float lagTime;

    /// <summary>
    /// Hit this instance.
    /// </summary>
    public void Hit()
    {
        m_OnClick.Invoke();
    }

    /// <summary>
    /// Enter this instance.
    /// </summary>
    public void Enter()
    {
        m_OnEnter.Invoke();
    }

    /// <summary>
    /// Exit this instance.
    /// </summary>
    public void Exit()
    {
        m_OnExit.Invoke();
    }

	// Update is called once per frame
	void Update () 
	{		
	}
}
