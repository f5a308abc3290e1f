/*
 * On each unpaused frame, zeroes the bar's x scale whenever UpgradeStats.LaserPercent isn't
 * positive, leaves the scale unchanged otherwise, and publishes the resulting x scale in the
 * static LaserPower.
 */
using UnityEngine;

public class Powerbar : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	}


    public static float LaserPower = 0;
	// Update is called once per frame
	void Update () 
    {
        if (UIStuff.Pause) return;

        Vector3 scale = gameObject.GetComponent<MeshRenderer>().transform.localScale;
        if (UpgradeStats.LaserPercent > 0)
        {
        }
        else
        {
            scale.x = 0;
        }
        gameObject.GetComponent<MeshRenderer>().transform.localScale = scale;
        LaserPower = scale.x;
    }
}
