/*
 * Shows station health on five light glows, and runs in the editor as well as in play. Start
 * collects the child lights l1–l5 and a1–a5 along with their glow children. Each Update turns the
 * health fraction into a count of lit lights, colours that many long-light glows green and the
 * rest red. In play mode, once the count first differs from its first-frame value, it activates a
 * sibling Helper a single time, guarded by the HealthLossTutorial preference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpacestationFG : MonoBehaviour 
{
    private float m_fTimer;

    private int prevHealth = -1;

    List<tk2dSprite> Lights = new List<tk2dSprite>();
    List<tk2dSprite> LightEmissions = new List<tk2dSprite>();
    List<tk2dSprite> LightsLong = new List<tk2dSprite>();
    List<tk2dSprite> LightsLongEmissions = new List<tk2dSprite>();

    void Start()
    {
        PopulateContainers();
    }

    void PopulateContainers()
    {
        Lights.Clear();
        LightEmissions.Clear();
        for(int i = 1; i < 6; ++i)
        {
            var light = transform.FindChild("l" + i.ToString()).GetComponent<tk2dSprite>();
            Lights.Add(light);
            LightEmissions.Add(light.transform.FindChild("glow").GetComponent<tk2dSprite>());
        }
        LightsLong.Clear();
        LightsLongEmissions.Clear();
        for(int i = 1; i < 6; ++i)
        {
            var light = transform.FindChild("a" + i.ToString()).GetComponent<tk2dSprite>();
            LightsLong.Add(light);
            LightsLongEmissions.Add(light.transform.FindChild("glow").GetComponent<tk2dSprite>());
        }
        // After reversing, index 0 is a5's glow, so lights go green starting from a5.
        LightsLongEmissions.Reverse();
    }

    void Update()
    {
        float hp = Healthbar.Health / Healthbar.MaximumHealth;
        // Truncates: a health fraction of 0.6 gives 3, which turns indices 0–2 green and 3–4 red.
        int activeSprites = (int)(hp * 5);
        if (prevHealth < 0)
        {
            prevHealth = activeSprites;
        }
        else if(prevHealth != activeSprites)
        {
            if (PlayerPrefs.GetInt("HealthLossTutorial") == 0 && Application.isPlaying)
            {
                PlayerPrefs.SetInt("HealthLossTutorial", 1);
                transform.parent.FindChild("Helper").gameObject.SetActiveRecursively(true);
            }
        }
        for(int i= LightsLongEmissions.Count - 1; i >= 0; --i)
        {
            if(i <= activeSprites-1)
            {
                LightsLongEmissions[i].color = Color.green;
            }
            else
            {
                LightsLongEmissions[i].color = Color.red;
            }
        }
    }
}
