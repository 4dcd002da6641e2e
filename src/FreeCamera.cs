/*
 * Mouse look: adds mouse-axis movement, scaled by sensitivity and frame time, to yaw and pitch,
 * clamps pitch to ±90 degrees, and rebuilds the rotation as yaw followed by pitch.
 */
using UnityEngine;

/// <summary>
/// Basic free camera.
/// </summary>
public class FreeCamera : MonoBehaviour
{
	float rotationX = 0f;
	float rotationY = 0f;
	public float cameraSensitivity = 300f;
	
	void Update ()
	{
		rotationX += Input.GetAxis ("Mouse X") * cameraSensitivity * Time.deltaTime;
		rotationY += Input.GetAxis ("Mouse Y") * cameraSensitivity * Time.deltaTime;
		
		rotationY = Mathf.Clamp (rotationY, -90, 90);
		
		transform.localRotation = Quaternion.AngleAxis (rotationX, Vector3.up);
		transform.localRotation *= Quaternion.AngleAxis (rotationY, Vector3.left);
	}
}
