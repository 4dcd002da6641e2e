/*
 * Swings a sign every frame. Its rotation on all three axes and its x offset oscillate together
 * between configured limits, measured from the local position captured in Awake.
 */
using UnityEngine;
 
 public class RoofSign : MonoBehaviour {
     Vector3 m_originalPosition;
     
     public float FRECUENCY = 1.0f;
 
     // Angle setters
     public float MIN_ANGLEX = -20f;
     public float MAX_ANGLEX = 20f;
     public float MIN_ANGLEY = -20f;
     public float MAX_ANGLEY = 20f;
     public float MIN_ANGLEZ = -20f;   
     public float MAX_ANGLEZ = 20f;
 
     // Position setters
     public float MIN_POSX = -20f;
     public float MAX_POSX = 20f;
 
     void Awake(){
         m_originalPosition = transform.localPosition;
     }
     void AnimateSign(){
         Vector3 newAngles = new Vector3();
         Vector3 newPosition = new Vector3(0,0,0);
         
         // FRECUENCY is the period in seconds. The phase runs 0 to 1 over it, and the sine maps it
         // to a 0..1 weight. With FRECUENCY 1 at time 0.25, the weight is 1, so every angle
         // reaches its maximum.
         float cos = (Time.time % FRECUENCY ) / FRECUENCY;
         cos = (Mathf.Sin( cos * 2*3.1416f ) + 1) * 0.5f;
 
         newAngles.x = Mathf.Lerp(MIN_ANGLEX, MAX_ANGLEX, cos);
         newAngles.y = Mathf.Lerp(MIN_ANGLEY, MAX_ANGLEY, cos);
         newAngles.z = Mathf.Lerp(MIN_ANGLEZ, MAX_ANGLEZ, cos);
         transform.localRotation = Quaternion.Euler(newAngles);
 
         // Displace 
         newPosition.x = Mathf.Lerp(MIN_POSX, MAX_POSX, cos);
         // The offset is added to the Awake position rather than accumulated, so the sign never
         // drifts.
         transform.localPosition = m_originalPosition + newPosition;
     }
     // Use this for initialization
     void Start () {
 
     }
 
     // Update is called once per frame
     void Update () {
         AnimateSign();
     }
 }
