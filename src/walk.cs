/*
 * Moves the player from where the pointer faces. Each frame UpdateLook (in play) or GotoCenter
 * (otherwise) sets an acceleration, and CheckLimitsAcc adds push-back near the bounds. Update then
 * integrates with friction and a speed cap into a position at fixed camera height. Looking
 * sideways drives x; looking beyond ANGLE_TO_MOVE toward z drives z.
 */
using UnityEngine;

public class walk : MonoBehaviour, IEditorInitialized {
    public float ANGLE_TO_MOVE = 26;
    public float ACC = 10.0f;
    public float MAX_SPEED = 10.0f;
    public float CAMERA_Y = 2;
    public Pointer m_pointer;
    Vector3 m_position;


    Vector3 m_speed;
    public Vector3 m_acc;
    Vector3 m_limits = new Vector3(1.5f, 0, 7.5f);

    public Vector3 m_smoothedPositionLookingAt;
    public float m_fTimeFocused;
    Vector3 m_lookingAt = new Vector3();
    public float m_lookingAtAngleSpeedSmoothed = 0;

    ResponseCurve m_accOut_angle = new ResponseCurve();

    Plane[] m_wallPlanes;

    public void EditorInitialize(){
        
    }
    private void Start() {
        m_wallPlanes = new Plane[2];
        // Virtual walls at x = 4 and x = -4 that the gaze ray is cast against.
        m_wallPlanes[0] = new Plane(new Vector3(1,0,0), -4);
        m_wallPlanes[1] = new Plane(new Vector3(1,0,0), 4);


        // Angle/factor pairs: 0 at ±22 degrees, 0.4 at ±45 and 1 at ±60.
        m_accOut_angle.Initialize(
            new float[] { -60, -45, -22, 22, 45, 60, }, 
            new float[] {  1, 0.4f, 0, 0, 0.4f, 1,   });
    }

    private void UpdateLook() {
        m_lookingAt = m_pointer.transform.forward;
        m_lookingAt.y = 0;

        
            Vector3 vNextPosition;
        bool bMustGoToCenter = false;
            bool alive = true;

            Ray ray = new Ray(m_position, m_pointer.transform.forward);
            float distance;
            if (m_wallPlanes[0].Raycast (ray, out distance) == false){ 
                if (m_wallPlanes[1].Raycast (ray, out distance) == false){ 
                     // No should happen 
                }

            }
            vNextPosition = ray.GetPoint(distance);
            // A hit far beyond the z range, a pitch outside 15 degrees up to 45 degrees down, or a
            // hit height outside 0..3 all count as aiming away. This disables steering and uses a
            // fixed pull-back factor.
            if (Mathf.Abs (vNextPosition.z) > m_limits.z + 12 || 
                (m_pointer.transform.rotation.eulerAngles.x > 45 && m_pointer.transform.rotation.eulerAngles.x < 360-15) ||
                vNextPosition.y < 0 || vNextPosition.y > 3)
            {
                bMustGoToCenter = true;
            }
            vNextPosition.y = 0;

        if( ConfigData.Get().m_ingame.activeSelf == false)
            alive = false;


        // Angle from the x axis on the side being faced: 0 when looking straight sideways, 90 when
        // looking along z.
        float angle = Vector3.Angle( m_lookingAt, new Vector3(Mathf.Sign(m_lookingAt.x),0,0) );
        m_acc = Vector3.zero;

        if (!bMustGoToCenter &&alive) {
            m_acc.y = 0;
            m_acc.x = m_pointer.transform.forward.x * ACC;

            if (angle > ANGLE_TO_MOVE) {


                if (Mathf.Abs(transform.position.z) > m_limits.z && Mathf.Sign(m_lookingAt.z*m_position.z) > 0) {
                    //Do nothing
                } else {
                    // Ramps from 0 at ANGLE_TO_MOVE to 1 at 65 degrees. With 26, a 45-degree look
                    // gives (45-26)/39 ≈ 0.49.
                    float auxAngle = Mathf.Min(1,((angle-ANGLE_TO_MOVE)/(65-ANGLE_TO_MOVE)));
                    m_acc.z = Mathf.Sign( m_lookingAt.z ) * ACC * auxAngle * 400;
                }
            }
        }



        // While facing the side the player is already on, a push back toward x = 0 grows with |x|
        // and the curve factor (0.3 when drawn back).
        if( Mathf.Sign(m_lookingAt.x*m_position.x) > 0) {
            float fMinSpeedForward = 0.3f;

            m_lookingAtAngleSpeedSmoothed = bMustGoToCenter ? fMinSpeedForward : m_accOut_angle.GetValue(angle);
            m_lookingAtAngleSpeedSmoothed *= 40;
            m_acc.x += -Mathf.Sign( m_lookingAt.x ) * Mathf.Abs(m_position.x) * ACC * m_lookingAtAngleSpeedSmoothed * 1.25f;

        }



    }
    private void GotoCenter() {
        if (transform.position.magnitude > 1) {
            // Pulls toward the origin only while farther than 1 unit.
            m_acc = -transform.position * 70.5f * Time.deltaTime;
            m_acc.y = 0;
        }
    }
    private void CheckLimitsSpeed() {
        if (m_speed.magnitude > MAX_SPEED) {
            m_speed = m_speed.normalized * MAX_SPEED;
        }
    }

    private void CheckLimitsAcc() {
        Vector3 distance =
            new Vector3(                m_limits.x - Mathf.Abs(m_position.x), 
                                        0, 
                                        m_limits.z - Mathf.Abs(m_position.z));

        // Within 0.6 of a bound and moving outward, a push back grows linearly up to 10 units/s².
        // A gap of 0.3 gives 5.
        if (distance.x < 0.6f && Mathf.Sign(m_position.x*m_speed.x) > 0) {
            m_acc += new Vector3(1- distance.x / 0.6f, 0, 0) * 10 * -Mathf.Sign(m_position.x);
        }
        if (distance.z < 0.6f && Mathf.Sign(m_position.z*m_speed.z) > 0) {
            m_acc += new Vector3(0, 0, 1-distance.z / 0.6f) * 10 * -Mathf.Sign(m_position.z);
        }
    }

    private void Update() {
        if( ConfigData.Get().m_ingame.activeSelf) {
            UpdateLook();
        }else {
            GotoCenter();
        }
        CheckLimitsAcc();

        m_speed += m_acc * Time.deltaTime;

        const float FRICTION_GROUND = 1.5f;// In meters/second**2
        // Friction removes 1.5 × deltaTime of the speed each frame, before the cap is applied.
        m_speed -= m_speed * Time.deltaTime * FRICTION_GROUND;
        CheckLimitsSpeed();
        m_position += m_speed * Time.deltaTime;
        
        m_position.y = CAMERA_Y;
        
        transform.localPosition = m_position;
    }
}
