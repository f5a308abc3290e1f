/*
 * Draws a bar meter from a hidden "BaseSprite" template child. BuildSet clears the old bars and
 * lays out numiterations new ones in groups of up to six, centred on the template's x. SetShaded
 * puts "upgradebitlit" copies over the first num bars, so it has to run after BuildSet. Each
 * method turns the template on while cloning it and off again afterwards, so the clones come out
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeSets : MonoBehaviour {
 
    List<tk2dSprite> m_Bars = new List<tk2dSprite>();
    List<tk2dSprite> m_LitBars = new List<tk2dSprite>();
    // Use this for initialization
    void Start()
    {
        GameObject baseobj = transform.FindChild("BaseSprite").gameObject;
        // The template stays hidden; it is shown only while being copied.
        baseobj.active = false;
    }

	public void SetShaded(int num) 
	{
        //deletes all previously shaded bars
        foreach (tk2dSprite bars in m_LitBars)
        {
            Destroy(bars.gameObject);
        }
        m_LitBars.Clear();

        GameObject baseobj = transform.FindChild("BaseSprite").gameObject;
        baseobj.active = true;

        //then makes the amount of shaded objects it has to
        for (int ii = 0; ii <m_Bars.Count; ii++)
        {
	        if (ii< num)
            {
                // Lit copies sit 0.0001 nearer on z so they draw over their bar. A num larger than
                // the bar count stops at the last bar.
                GameObject lit = Instantiate(baseobj, m_Bars[ii].gameObject.transform.position + new Vector3(0.0f, 0.0f, -0.0001f), Quaternion.identity) as GameObject;
                lit.transform.parent = transform.parent;
                lit.GetComponent<tk2dSprite>().spriteId = baseobj.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebitlit");
                m_LitBars.Add(lit.GetComponent<tk2dSprite>());
            }
                
            else
            {
                break;
            }
        }
        baseobj.active = false;
	}

    public void BuildSet(int numiterations)
    {
        GameObject baseobj = transform.FindChild("BaseSprite").gameObject;
        baseobj.active = true;

        foreach (tk2dSprite bars in m_Bars)
        {
            Destroy(bars.gameObject);
        }
        m_Bars.Clear();
        Vector3 startpos = baseobj.transform.position;
        // Bars are spaced at 1.1 times the template width, leaving a 10% gap.
        float currentBarSize = baseobj.GetComponent<MeshRenderer>().bounds.size.x*1.1f;     
        Vector3 currentpos = startpos;
        // Centres the first group: with 4 bars the start is 1.5 spacings left, giving -1.5, -0.5,
        // 0.5 and 1.5; with 6 or more, a full group of six starts 2.5 spacings left.
        if (numiterations >= 6)
        {
            currentpos.x -= currentBarSize * 5.0f / 2.0f;
        }


        else
        {
            currentpos.x -= currentBarSize * (numiterations-1) / 2.0f;
        }

        Vector3 savedPosition = currentpos;
        int sizeCount = 0;
        // A do-while, so at least one bar is made even when numiterations is 0 or less.
        do
        {
            var bar = Instantiate(baseobj, currentpos, Quaternion.identity) as GameObject;
            bar.transform.parent = transform.parent;
            currentpos.x += currentBarSize;
            m_Bars.Add(bar.GetComponent<tk2dSprite>());
            numiterations--;
            sizeCount++;
            // After every six bars, x goes back to the group start; if six or fewer remain, they
            // are re-centred, so 8 bars give six at -2.5 to 2.5 and then two at -0.5 and 0.5.
            if (sizeCount >= 6)
            {
                currentpos.x = savedPosition.x;
                sizeCount = 0;
                if (numiterations <= 6)
                {
                    currentpos.x = startpos.x - currentBarSize * (numiterations-1)/2.0f; 
                }
            }






            
        } while (numiterations > 0);
        baseobj.active = false;
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    /// <summary>
    /// Bars from the last BuildSet; NumFilled counts the lit copies from the last SetShaded.
    /// </summary>
    public int NumBars
    {
        get
        {
           return m_Bars.Count;
        }
    }

    public int NumFilled
    {
        get
        {
            return m_LitBars.Count;
        }
    }
}
