/*
 * Shrinks this object's x scale in proportion to a static Health value shared across the game.
 * Start sets MaxHealth to 5 plus the "health" upgrade pref and refills Health. OffsetHealth
 * changes Health from anywhere, clamps it to [0, MaxHealth] and ignores gains once
 * GameUIControlCenter.FinalExplosion is set.
 */
using UnityEngine;

public class Healthbar : MonoBehaviour
{
    
    static int MaxHealth = 5;
    static int MinHealth = 5;
    public static float Health = 0;

    float BaseScaleX = 0;
	// Use this for initialization
	void Start ()
    {
        BaseScaleX = transform.localScale.x;
        
        MaxHealth = MinHealth + PlayerPrefs.GetInt("health");
        
        Health = MaxHealth;
	}
    // Update is called once per frame
	void Update ()
    {     
        Vector3 TheScale = transform.localScale;
        
        // Health is a float, so this is a true fraction. Health 3 of MaxHealth 6 with a base scale
        // of 2 gives an x scale of 1.
        float Val = 
            Health / MaxHealth;
        
        TheScale.x = Val * BaseScaleX;
        
        transform.localScale = TheScale;
	}
    
    public static void OffsetHealth(float val)
    {
        if(val > 0)
        {
            if(GameUIControlCenter.FinalExplosion)
            {
                return;
            }
        }
        
        Health += val;
        
        if(Health < 0)
        {
            Health = 0;
        }
        else if(Health > MaxHealth)
        {
            Health = MaxHealth;
        }
    }
    
    public static int MaximumHealth
    {
        get
        {
            return MaxHealth;
        }
    }
}
