/*
 * Muffles audio while paused by easing a low-pass cutoff toward 500 Hz, and back toward 10000 Hz
 * otherwise.
 */
using UnityEngine;

public class SoundHolder : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
        AudioLowPassFilter filter = GetComponent<AudioLowPassFilter>();
        float targetCutoff = 10000.0f;
        if (UIStuff.Pause == true)
            targetCutoff = 500.0f;
        // The cutoff moves at most 30000 Hz per second, so the full 9500 Hz swing takes about 0.32
        // s whatever the timeScale.
        filter.cutoffFrequency = Interpolation.LinearMoveTowardsNoTimeScale(filter.cutoffFrequency, targetCutoff, 30000.0f * Time.deltaTime);
	}

    public void FixedUpdate()
    {
    }

    public static void PlaySound(AudioClip clip)
    {
        print("ERROR: DO NOT CALL THIS FUNCTION ANYMORE YOU BAFOON!");
    }
}
