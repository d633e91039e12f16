// Attach this to a GUIText to make a frames/second indicator.
//
// It calculates frames/second over each updateInterval,
// so the display does not keep changing wildly.
//
// It is also fairly accurate at very low FPS counts (<10).
// We do this not by simply counting frames per interval, but
// by accumulating FPS for each frame. This way we end up with
// correct overall FPS even if the interval renders something like
// 5.5 frames.
using UnityEngine;

[System.Serializable]
public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	// FPS accumulated over the interval
	[System.NonSerialized] private static float accum = 0.0f;
	// Frames drawn over the interval
	[System.NonSerialized] private static int frames = 0;
	// Left time for current interval
	[System.NonSerialized] private static float timeleft;
	/// <summary>
	/// Last averaged value shown by OnGUI; stays 0 until the first interval ends.
	/// </summary>
	[System.NonSerialized] private static float df;
	
	public virtual void OnGUI() {
		GUI.Button( new Rect(10, 10, 80, 20), "FPS: " + df.ToString("##0.00") );
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// At 0.02 s per frame and timeScale 1, each frame adds 50, so accum / frames is the mean
		// rate.
		accum += (Time.timeScale/Time.deltaTime);
		++frames;

		// Interval ended - update displayed value and start new interval
		if( timeleft <= 0.0f) {
			df = accum / frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}		
	}
}
