/*
 * Places a shield sprite at FollowedBody's position, offset by -3 in z. It fades the shield in at
 * 3 alpha per real second. Once FadeInAliveTime runs out, or FadeOut is called, it fades the
 * shield out at the same rate and then destroys its GameObject.
 */
using UnityEngine;

public class AlienShield : MonoBehaviour 
{
    public GameObject FollowedBody { get; set; }
    public float FadeInAliveTime = 1;

    bool FadeIn = true;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(FollowedBody != null)
        {
            this.transform.position = FollowedBody.transform.position + new Vector3(0, 0, -3);
        }

        if(FadeIn)
        {
            base.GetComponent<tk2dSprite>().color += new Color(0, 0, 0, 1) * Time.deltaTime/Time.timeScale * 3;
            if (base.GetComponent<tk2dSprite>().color.a > 1)
                base.GetComponent<tk2dSprite>().color = Color.white;

            // This countdown uses scaled time at double rate and is not divided by timeScale, so
            // the default of 1 lasts half a second of game time.
            FadeInAliveTime -= Time.deltaTime * 2;
            if (FadeInAliveTime < 0)
                FadeIn = false;
        
        }
        else
        {
            base.GetComponent<tk2dSprite>().color -= new Color(0, 0, 0, 1) * Time.deltaTime / Time.timeScale * 3;
            // The object is removed only in the fade-out branch. A FollowedBody that becomes null
            // simply leaves the shield where it is.
            if (base.GetComponent<tk2dSprite>().color.a <= 0)
                Destroy(base.gameObject);

        }
	}

    public void FadeOut()
    {
        FadeIn = false;
    }
}
