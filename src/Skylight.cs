/*
 * A searchlight that sways back and forth, its first child kept hidden until a countdown reaches
 * its number. Each instance takes a 1-based number from a static counter in Start. A CountDownTick
 * message carrying that number reveals the child and plays the clip. Update swings the rotation
 * toward random targets between 150° and 210°.
 */
using UnityEngine;

public class Skylight : MonoBehaviour {

    static int NumLights = 0;
    int curLight = 0;
    float fCurrentRot = 180.0f;
    static float fTargetRotLeft = 150.0f;
    static float fTargetRotRight = 210.0f;
    float fCurrentTargetRot = Interpolation.RandomFloatInRange(fTargetRotLeft, fTargetRotRight);
	// Use this for initialization
	void Start () 
	{
        transform.GetChild(0).gameObject.SetActiveRecursively(false);
        // Pre-increment, so the first light is 1; OnDestroy gives the slot back by decrementing.
        curLight = ++NumLights;
    }

    void CountDownTick(object o)
    {
        // The message values are compared as strings, so any argument whose ToString matches, such
        // as the int 2 or the string "2", lights this one.
        if (o.ToString() == curLight.ToString())
        {
            transform.GetChild(0).gameObject.SetActiveRecursively(true);
            audio.PlayOneShot(GetComponent<AudioSource>().clip);
        }
    }
	void OnDestroy()
    {
        NumLights--;
    }
	// Update is called once per frame
	void Update () 
	{
        if (UIStuff.Pause == true)
            return;
        // The rotation is reset to 180° about z every frame, then turned by fCurrentRot, so the
        // angle does not build up from frame to frame.
        transform.rotation = new Quaternion(0,0,1,0);
        transform.Rotate (new Vector3 (0, 0, 1), fCurrentRot);
        fCurrentRot = Interpolation.LinearMoveTowardsNoTimeScale(fCurrentRot, fCurrentTargetRot, 15.0f*Time.deltaTime*2);
        if (fCurrentRot == fCurrentTargetRot)
        {
            float TempTargetRot = 0.0f;
            // Rerolls until the new target is at least 10° from the old one, so every swing is
            // visible.
            do
            {
                TempTargetRot = Interpolation.RandomFloatInRange(fTargetRotLeft, fTargetRotRight);
            } while (Mathf.Abs(TempTargetRot - fCurrentTargetRot) < 10.0f);
            fCurrentTargetRot = TempTargetRot;
            
        }
    }

}
