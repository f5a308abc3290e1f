/*
 * Drives one upgrade entry on a shop screen. m_Type selects the label texts from static
 * dictionaries, the icon frame, and the PlayerPrefs key that stores how many levels are owned.
 * Start wires the child "UpgradeButton" to UpgradeClicked, builds the child UpgradeSets from
 * UpgradeStats' iteration count, shades the saved level and shows the price. A click opens
 * IAPWindow when the stored "Minerals" can't cover UpgradeCost. Otherwise it raises the saved
 * level by one, or adds a repeat purchase once full, deducts the cost and refreshes the price.
 * Update keeps the name and description texts current.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeBit : MonoBehaviour
{  
    
    /// <summary>
    /// Only five values have Names and Descriptions entries. METEOR_MAGNET has only a save key and
    /// a frame name.
    /// </summary>
    public enum UpgradeType
    {
        ROCKET_SWARM,
        REPAIR_STATION,
        METEOR_MAGNET,
        METEOR_GIANT,
        LASER,
        TIME_SLOW_DOWN
    }
    
    public GameObject IAPWindow;
    
    static Dictionary<UpgradeType,string> Descriptions = new Dictionary<UpgradeType, string>()
    {
        {UpgradeType.LASER,"Increase laser\npower and duration"},
        {UpgradeType.METEOR_GIANT,"Magnify\nthe size of\nmeteors"},
        {UpgradeType.REPAIR_STATION,"City becomes more\nresilient to damage"},
        {UpgradeType.ROCKET_SWARM,"Start with\nmore scatter\nrocket shots\nand reduce cooldown"},
        {UpgradeType.TIME_SLOW_DOWN , "Increase\nlength of\nbullet time"}            
    };
    static Dictionary<UpgradeType,string> Names = new Dictionary<UpgradeType, string>()
    {
        {UpgradeType.LASER,"Laser"},
        {UpgradeType.METEOR_GIANT , "Meteor\nGigantify"},
        {UpgradeType.REPAIR_STATION , "Repair\nStation"},
        {UpgradeType.ROCKET_SWARM , "Scatter\nRocket"},
        {UpgradeType.TIME_SLOW_DOWN , "Bullet\nTime"}
    };
    
    /// <summary>
    /// Static initializers run in textual order, so Descriptions is already built when these two
    /// entries read from it.
    /// </summary>
    static  Dictionary<UpgradeType,string> DescriptionsStart = new Dictionary<UpgradeType, string>()
    {
        {UpgradeType.LASER,"Enable Laser Turret"},
        {UpgradeType.METEOR_GIANT ,Descriptions[UpgradeType.METEOR_GIANT]},
        {UpgradeType.REPAIR_STATION ,Descriptions[UpgradeType.REPAIR_STATION]},
        {UpgradeType.ROCKET_SWARM , "Scatter\nRocket"},
        {UpgradeType.TIME_SLOW_DOWN , "Enable Bullet Time\nAction"}
    };
    
    /// <summary>
    /// Its keys are the types that stay purchasable once the bar is full. The code tests
    /// ContainsKey for that, never the texts.
    /// </summary>
    static Dictionary<UpgradeType,string> DescriptionsEnd = new Dictionary<UpgradeType, string>()
    {
        {UpgradeType.LASER,"Purchase additional\nlaser shots"},
        {UpgradeType.ROCKET_SWARM , "Purchase additional\nrocket seekers"},
        {UpgradeType.TIME_SLOW_DOWN , "Purchase additional\nbullet time clocks"}
        
    };
     
    /// <summary>
    /// Maps a type to the PlayerPrefs key holding its owned level. A value outside the enum gives
    /// string.Empty.
    /// </summary>
    public static string UpgradeToSave(UpgradeType t)
    {
        
        switch(t)
        {
        case UpgradeType.LASER:
            return "Laser";
        
        case UpgradeType.METEOR_GIANT:
            return "meteorsize";
        
        case UpgradeType.METEOR_MAGNET:
            return "magnet";
        
        case UpgradeType.REPAIR_STATION:
            return "health";
        
        case UpgradeType.ROCKET_SWARM:
            return "triplerocket";
        
        case UpgradeType.TIME_SLOW_DOWN:
            return "timeslowdown";
        }
        
        return string.Empty;
    }
    
    /// <summary>
    /// Maps a type to the sprite name used for the Icon child.
    /// </summary>
    public static string UpgradeToFrame(UpgradeType t)
    {
        
        switch(t)
        {
        case UpgradeType.LASER:
            return "laseraddon_update";
        
        case UpgradeType.METEOR_GIANT:
            return "meteorsize";
        
        case UpgradeType.METEOR_MAGNET:
            return "rocketmagneto";
        
        case UpgradeType.REPAIR_STATION:
            return "repairstation";
        
        case UpgradeType.ROCKET_SWARM:
            return "rocketswarm";
        
        case UpgradeType.TIME_SLOW_DOWN:
            return "timeslowdown";
        }
        
        return string.Empty;
    }    
    
    
    public UpgradeType m_Type;
    
    public int UpgradeCost = 500;
    
    GameObject UpgradeButton;
    
    UpgradeSets UpgradeBar;
    
    public string UpgradeSave {
        get{
            return UpgradeToSave(m_Type);
        }
    }
    
    public int UpgradesCost
    {
        set{
            UpgradeCost = value;
            // Assigning through this property keeps the child "UpgradeCost" label in step with the
            // price. Writing UpgradeCost directly does not update it.
            transform.FindChild("UpgradeCost").GetComponent<TextMesh>().text = value.ToString();
        }
        
        get{return UpgradeCost;}
    }
    
    public string UpgradeFrame {
        get{
            return UpgradeToFrame(m_Type);
        }
    }

   
    // Use this for initialization
    void Start ()
    { 
        
        // Start needs children named UpgradeButton, UpgradeSets, Icon, UpgradeCost, UpgradeDesc
        // and UpgradeName.
        UpgradeButton = transform.FindChild("UpgradeButton").gameObject;
      
        UpgradeButton.GetComponent<UIButton>().OnExecute += UpgradeClicked;        
        
        UpgradeBar = GetComponentInChildren<UpgradeSets>();
        
        int iter = UpgradeStats.GetIterations(UpgradeToSave(m_Type)); 
        transform.FindChild("UpgradeSets").GetComponent<UpgradeSets>().BuildSet(iter);
        
        transform.FindChild("UpgradeSets").GetComponent<UpgradeSets>().SetShaded(0);

        
        transform.FindChild("Icon").GetComponent<tk2dSprite>().spriteId =  
             transform.FindChild("Icon").GetComponent<tk2dSprite>().GetSpriteIdByName(UpgradeToFrame(m_Type));

        
       // PlayerPrefs.GetInt returns 0 for a key never written, so a fresh save shades nothing.
       GetComponentInChildren<UpgradeSets>().SetShaded(
             PlayerPrefs.GetInt(UpgradeToSave(m_Type)));     
        
       int NumBars = GetComponentInChildren<UpgradeSets>().NumBars;
       int NumSelected  = GetComponentInChildren<UpgradeSets>().NumFilled;
        
       // A full bar with no repeat purchase shows a price of 0 and skips the description and name
       // setup. Update writes those texts anyway.
       if(NumBars == NumSelected &&  DescriptionsEnd.ContainsKey(m_Type) == false)
       {
         UpgradesCost = 0;  
           return;
       }
        
        UpgradesCost = UpgradeStats.CurrentUpgradePrice(UpgradeSave);   
             
        
        transform.FindChild("UpgradeDesc").GetComponent<TextMesh>().text = Descriptions[m_Type];
        transform.FindChild("UpgradeName").GetComponent<TextMesh>().text = Names[m_Type];
    }
    
    void UpgradeClicked(GameObject sender)
    {        
        // The price is checked against the stored minerals. When they fall short, the store window
        // opens 10 units nearer on z and nothing is charged.
        if(UpgradeCost > PlayerPrefs.GetInt("Minerals"))
        {
            GameObject obj = Instantiate(IAPWindow)as GameObject;            
            Vector3 Pos = obj.transform.position;
            Pos.z = transform.position.z - 10;
            obj.transform.position = Pos;            
            return;
        }        
        
        if(GoalManager.AnyGoalThis(GoalManager.BuyUpgrade))
        {
            if(GoalManager.GetGoal(GoalManager.BuyUpgrade).Completed == false)
            {
                GoalManager.AccomplishGoal(GoalManager.BuyUpgrade);
            }
        }
        
        int NumCollection = 
        GetComponentInChildren<UpgradeSets>().NumBars;
        
        int Upgradeable = 
        GetComponentInChildren<UpgradeSets>().NumFilled;
        
        
        
        // A full bar only bumps the repeat-purchase counters for rocket, laser and bullet time,
        // and the switch matches no other type.
        if(Upgradeable == NumCollection)
        {
            switch(m_Type)
            {
            case UpgradeType.ROCKET_SWARM:
                
                PlayerPrefs.SetInt("PurchasedTripleRocketShots",1 + PlayerPrefs.GetInt("PurchasedTripleRocketShots"));
                
                break;
                
            case UpgradeType.LASER:                
                PlayerPrefs.SetInt("PurchasedLaserShots",1 + PlayerPrefs.GetInt("PurchasedLaserShots"));
                break;
                
            case UpgradeType.TIME_SLOW_DOWN:
                PlayerPrefs.SetInt("PurchasedBulletTimeShots",1 + PlayerPrefs.GetInt("PurchasedBulletTimeShots"));
                break;
            }
        }   
        else
        {
            
            // Pre-increment: with 2 of 4 filled, the bar shades 3 and 3 is saved.
            GetComponentInChildren<UpgradeSets>().SetShaded((++Upgradeable));          
            
            PlayerPrefs.SetInt(UpgradeToSave(m_Type),Upgradeable);
        }
     

        
        
        //set new upgrade cost
        //off set minerals      
        
        int Val = PlayerPrefs.GetInt("Minerals"); 
        // The price shown before this click is what gets charged. The earlier check keeps Val at
        // zero or above.
        Val-=UpgradesCost;
        PlayerPrefs.SetInt("Minerals",Val);
        
        
        // Traced case by case, this gives 0 when the bar is now full and the type has no repeat
        // purchase, and UpgradeStats' current price otherwise. For example, REPAIR_STATION going
        // from 3 to 4 of 4 shows 0.
        if((NumCollection == Upgradeable && DescriptionsEnd.ContainsKey(m_Type) == false) || Val < UpgradeStats.CurrentUpgradePrice(UpgradeSave))
        {
            if(NumCollection != Upgradeable || DescriptionsEnd.ContainsKey(m_Type))
            {
                UpgradesCost =  UpgradeStats.CurrentUpgradePrice(UpgradeSave);                
            }   
            else if(DescriptionsEnd.ContainsKey(m_Type) == false)
            {
                UpgradesCost = 0;
            }
        }
        else
        {
            UpgradesCost = UpgradeStats.CurrentUpgradePrice(UpgradeSave);
        }                   
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The name is rewritten every frame from Names, so m_Type must have an entry there.
        transform.FindChild("UpgradeName").GetComponent<TextMesh>().text = Names[m_Type];
        
        // UpgradeBar is the UpgradeSets found in Start. A full bar shows the repeat-purchase text
        // where one exists.
        if(UpgradeBar.NumFilled == UpgradeBar.NumBars)
        {            
            //if last add the endgame string           
             if(DescriptionsEnd.ContainsKey(m_Type))
            {
                transform.FindChild("UpgradeDesc").GetComponent<TextMesh>().text = DescriptionsEnd[m_Type];
            } 
            else
            {
                transform.FindChild("UpgradeDesc").GetComponent<TextMesh>().text = Descriptions[m_Type];
            } 
        }
        else
        {
            
            transform.FindChild("UpgradeDesc").GetComponent<TextMesh>().text = Descriptions[m_Type];
        }
        
    }
    
}
