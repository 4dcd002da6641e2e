/*
 * At Start, reparents the pointer under m_pointerAnchor when the double-camera flag is set. The
 * flag starts true, is never changed in this class, and is read through GetIsDoubleCamera.
 */
using UnityEngine;

public class VRCamera : MonoBehaviour, IEditorInitialized
{
    public GameObject m_pointer;
    [HideInInspector]
    public GameObject m_pointerAnchor;
    public GameObject m_oculusRoot;
    public GameObject m_durovisRoot;
    public GameObject m_cardboardRoot;
    [HideInInspector]
    public Camera m_cameraLeft;
    [HideInInspector]
    public Camera m_cameraRight;
    private bool m_bDoubleCamera = true;

    public void EditorInitialize()
    {
        
    }

    private void InitCamera(bool bDoubleCamera)
    {
	    if (bDoubleCamera)
	    {
		    // Passing false keeps the pointer's local position, rotation and scale values, which
		    // now apply relative to the anchor.
		    m_pointer.transform.SetParent(m_pointerAnchor.transform,false);
	    }
	    else
	    {
		    
	    }
    }

	// Update is called once per frame
	void Update ()
    {
	   
    }

    public bool GetIsDoubleCamera()
    {
        return m_bDoubleCamera;
    }
    // Use this for initialization
    void Start ()
    {
        InitCamera(m_bDoubleCamera);
    }
}
