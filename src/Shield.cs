/*
 * Raises a temporary barrier made of 10 ShieldSprite copies set edge to edge. Start moves the
 * object to the origin and lays the copies left to right. Update lifts the row toward y = 7, with
 * each copy's alpha equal to y/7. Once the row is at the top, a 2-second timer runs; the alpha
 * follows the timer over the last second, and then the copies and `me` are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shield : MonoBehaviour {

    public GameObject ShieldSprite;
    public GameObject me;
    float maxHeight = 7.0f;
    float fTimer = 2.0f;
    List<GameObject> m_Shields = new List<GameObject>();
    

	// Use this for initialization
	void Start () 
	{
        transform.position = new Vector3(0.0f,0.0f,0.0f);
        for (int ii = 0; ii < 10; ii++)
        {

            m_Shields.Add(Instantiate(ShieldSprite, transform.position, Quaternion.identity) as GameObject);
        }

        // Layout starts one localScale width left of the origin; each copy then steps by its own
        // rendered width ×0.999, so neighbours overlap slightly and leave no seam.
        float start = transform.position.x - transform.localScale.x;

        for (int ii = 0; ii < m_Shields.Count; ii++)
        {
            m_Shields[ii].transform.position = new Vector3(start,transform.position.y,transform.position.z);
            start += m_Shields[ii].GetComponent<MeshRenderer>().bounds.size.x*(0.999f);
        }
		

	}
	
	// Update is called once per frame
	void Update () 
	{
        // Exact equality works only because MoveTowards is expected to land exactly on maxHeight;
        // until then the row keeps rising.
        if (this.transform.position.y != maxHeight)
        {
            this.transform.position = new Vector3(transform.position.x, Interpolation.MoveTowards(transform.position.y, maxHeight, 15.0f, .001f), transform.position.z);
            foreach (GameObject ob in m_Shields)
            {
                Vector3 newpos = ob.transform.position;
                newpos.y = transform.position.y;
                ob.transform.position = newpos;
                ob.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, (newpos.y / maxHeight));
            }
        }
        //fade out sequence
        if (fTimer > 0.0f)
        {
            if (transform.position.y == maxHeight)
            {
                // The countdown starts only after the row has reached the top, so the total
                // lifetime is the rise time plus 2 seconds.
                fTimer -= Time.deltaTime;
                if (fTimer < 0.0f)
                {
                    foreach (GameObject ob in m_Shields)
                    {
                        Destroy(ob);
                    }
                    Destroy(me);
                }

                // When fTimer is between 0 and 1, it is used directly as alpha; for example, 0.5
                // seconds left gives half transparency.
                if (fTimer < 1.0f)
                {
                    foreach (GameObject ob in m_Shields)
                    {
                        var color = ob.GetComponent<tk2dSprite>().color;
                        ob.GetComponent<tk2dSprite>().color = new Color(color.r, color.g, color.b, fTimer);
                    }
                
                
                }
            }
        }

	}
}
