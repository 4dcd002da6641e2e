/*
 * Drops an object from m_initY onto m_endY each time it is enabled, adding m_acc to speed and
 * speed to local height every frame. It bounces with a sound while impacts are fast and settles
 * once they are slow. Disabling it puts it back at the start height.
 */
using UnityEngine;

/// <summary>
/// Bag fall.
/// </summary>
public class BagFall : MonoBehaviour
{
    public float m_initY;
    public float m_endY;
    public float m_speed;
    public float m_acc;
    public float SPEED_STOP = 0.3f;

    private bool m_bFalling;
    private Vector3 position;

    void OnEnable()
    {
        m_bFalling = true;
        transform.localPosition = new Vector3
            (transform.localPosition.x, m_initY, transform.localPosition.z);
        position = transform.localPosition;
    }

    void OnDisable()
    {
        transform.localPosition = new Vector3(position.x, m_initY, position.z);
    }

	void Update () 
	{
        if (m_bFalling)
        {
            m_speed += m_acc*Time.deltaTime;
            position.y += m_speed * Time.deltaTime;
            if (position.y < m_endY)
            {
                if (Mathf.Abs(m_speed) > SPEED_STOP)
                {
                    AudioMgr.Get().PlayBagHit(m_speed, position);
                    // A bounce keeps 38% of the speed in reverse, so an impact at -2 rebounds at
                    // 0.76; any impact within SPEED_STOP ends the fall instead.
                    m_speed = -m_speed*0.38f;
                    position.y += m_speed * Time.deltaTime;
                }
                else
                {
                    m_bFalling = false;
                }

                position.y = Mathf.Max(m_endY, position.y);
            }  
            transform.localPosition = position;
        }
	}
}
