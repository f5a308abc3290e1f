/*
 * Places three skylight sprites at x = -6, 0 and 6, with their bottom edges on this object's
 * height, by raising each one by half its rendered height. Each frame, every sprite is turned 35°
 * per second of scaled time about a z-axis pivot at its own x on y = 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkylightCreator : MonoBehaviour 
{
	public  GameObject Sprite;

    List<GameObject> m_searchLights = new List<GameObject>();
	// Use this for initialization
	void Start () 
	{
        float[] xpos = new float[]{-6.0f, 0.0f, 6.0f};

        for (int ii = 0; ii < 3; ii++)
        {
            GameObject ob = Instantiate(Sprite, Vector3.zero, Quaternion.identity) as GameObject;
            tk2dSprite t = ob.GetComponent<tk2dSprite>();
            t.spriteId = t.GetSpriteIdByName("skylight");
            t.scale = Vector3.one*(1.0f);
            ob.transform.position = new Vector3(xpos[ii], transform.position.y+ob.GetComponent<MeshRenderer>().bounds.size.y / 2.0f, transform.position.z);
            m_searchLights.Add(ob);
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
       foreach  (GameObject ob in m_searchLights)
       {

           ob.transform.RotateAround (new Vector3(ob.transform.position.x,0.0f,0.0f), new Vector3 (0, 0, 1), Time.deltaTime * 35.0f);

       }
	}
}
