using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public TextMesh text;
	public float updateInterval = 0.5f;
	
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	// Use this for initialization
	void Start ()
	{
		timeleft = updateInterval;  
	}
	
	// Update is called once per frame
	void Update () 
	{		
		timeleft -= Time.deltaTime;
		// This averages per-frame rates rather than dividing frames by elapsed time. For example,
		// frames of 10 ms and 30 ms give 66.67, not 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			text.text = format;
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
