/*
 * Animates an alien laser in two phases. The glow sprite on this object first raises its alpha to
 * exactly 1. Only then is the child "Beam" sprite made opaque, and it lengthens downward every
 * frame.
 */
using UnityEngine;

public class AlienLaser : MonoBehaviour
{

    tk2dSprite Glow;
    tk2dSprite Beam;

	// Use this for initialization
	void Start () 
    {
        // The beam starts with zero y scale, so it stays invisible until the glow phase is over.
        Beam = this.transform.FindChild("Beam").GetComponent<tk2dSprite>();
        Beam.transform.localScale = new Vector3(1, 0, 0);
        Glow = this.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Glow.color.a != 1)
        {
            Color c = Glow.color;
            c.a = Interpolation.LinearMoveTowards(c.a, 1, 1);
            Glow.color = c;
            
        }
        else
        {
            Beam.color = Color.white;
            // Time.deltaTime is already scaled by timeScale, so dividing by it gives real-time
            // growth: at timeScale 0.5 the beam still gains 1 unit of y scale per real second.
            Beam.transform.localScale += new Vector3(0, 1, 0) * Time.deltaTime / Time.timeScale;
            Vector3 pos = this.transform.FindChild("Beam").transform.localPosition;
            // Moving the beam down by half its rendered height keeps its top edge at this object's
            // origin as it grows. Dividing by lossyScale.y turns that world height into local
            // units.
            pos.y = -(this.transform.FindChild("Beam").GetComponent<MeshRenderer>().bounds.size.y/2)/this.transform.lossyScale.y;
            this.transform.FindChild("Beam").transform.localPosition = pos;
        }
	}
}
