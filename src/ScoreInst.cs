/*
 * Shows Score through the Numbers component and pulses its scale by sin(10·t)+1 in real seconds.
 * It destroys itself once the scale drops below 0.1 on x or 465 ms have passed.
 */
using UnityEngine;

public class ScoreInst : MonoBehaviour {


    float CreatedTime;
    public int Score = 0;
    Vector3 baseScale = Vector3.zero;
	// Use this for initialization
	void Start () {
        baseScale = transform.localScale;
        CreatedTime = Time.realtimeSinceStartup;
	}


    // Update is called once per frame
    void Update()
    {

        gameObject.GetComponent<Numbers>().DisplayNumber = Score.ToString();
        float TimeSinceStart = Time.realtimeSinceStartup - CreatedTime;
        // t is turned into milliseconds for the lifetime check, then back into seconds ×10 for the
        // sine phase, so one pulse lasts about 0.63 s.
        TimeSinceStart *= 1000.0f;


        float UpdatedValue = ((TimeSinceStart / 1000.0f) * 10.0f) ;
        float Oscilation = Mathf.Sin(UpdatedValue) + 1.0f;
        transform.localScale = baseScale * Oscilation;
        if (transform.localScale.x < 0.1f || TimeSinceStart > 465.0f)
            Destroy(gameObject);

    }
}
