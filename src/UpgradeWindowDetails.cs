/*
 * Backs an upgrade detail window whose Title and Description pass straight through to child
 * TextMeshes. Start disables the upgrade button once the stored level equals the number of cost
 * entries for UpgradeType; otherwise it wires the button to UpgradeClicked. Update rewrites the
 * price text every frame. A successful purchase spends minerals, advances the shaded count through
 * UpgradeStats and rebuilds the bar meter. Quit swipes the window out, and it destroys itself when
 * the swipe ends.
 */
using UnityEngine;

public class UpgradeWindowDetails : MonoBehaviour
{

    public string Title
    {
        get
        {
            return transform.FindChild("Title").GetComponent<TextMesh>().text;
        }

        set
        {
            transform.FindChild("Title").GetComponent<TextMesh>().text = value;
        }
    }

    public string Description
    {
        get
        {
            return transform.FindChild("Description").GetComponent<TextMesh>().text;
        }

        set
        {
            transform.FindChild("Description").GetComponent<TextMesh>().text = value;
        }
    }

    public UpgradeBit.UpgradeType UpgradeType = UpgradeBit.UpgradeType.LASER;

    // Use this for initialization
    void Start()
    {

        transform.FindChild("Quit").GetComponent<UIButton>().OnExecute += OnExitPress;

        // The saved level for this upgrade, stored in PlayerPrefs under the key from
        // UpgradeToSave.
        int DataBase = PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(UpgradeType));
        if (UpgradeStats.UpgradeCosts[UpgradeBit.UpgradeToSave(UpgradeType)].Cost.Count == DataBase)
           transform.FindChild("UpgradeButton").GetComponent<UIButton>().enabled = false;

        else
           transform.FindChild("UpgradeButton").GetComponent<UIButton>().OnExecute += UpgradeClicked;
        
      }

    // Update is called once per frame
    void Update()
    {
        transform.FindChild("price").GetComponent<TextMesh>().text = UpgradeStats.CurrentUpgradePrice(UpgradeType).ToString();
    }

    void UpgradeClicked(GameObject o)
    {

        int DatabaseBit = PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(UpgradeType));
        int CurrentMoney = PlayerPrefs.GetInt("Minerals");


        // The level indexes the cost list, so a level at or past its end buys nothing.
        if (DatabaseBit < UpgradeStats.UpgradeCosts[UpgradeBit.UpgradeToSave(UpgradeType)].Cost.Count)
        {
            // Level 0 pays the first cost entry, level 1 the second, and so on.
            int NewPrice = UpgradeStats.UpgradeCosts[UpgradeBit.UpgradeToSave(UpgradeType)].Cost[DatabaseBit];
            // Spending the balance down to exactly zero is allowed.
            if (CurrentMoney - NewPrice>= 0)
            {
                if (GoalManager.AnyGoalThis(GoalManager.BuyUpgrade))
                    GoalManager.AccomplishGoal(GoalManager.BuyUpgrade);
                CurrentMoney -= NewPrice;
                PlayerPrefs.SetInt("Minerals", CurrentMoney);
                UpgradeStats.SetShadedBits(UpgradeType, 1+UpgradeStats.ShadedBits(UpgradeType));          
                // BuildSet comes before SetShaded because shading is laid over the freshly built
                // bars.
                transform.FindChild("UpgradeSets").GetComponent<UpgradeSets>().BuildSet(UpgradeStats.m_IterationsForEach[UpgradeBit.UpgradeToSave(UpgradeType)]);
                transform.FindChild("UpgradeSets").GetComponent<UpgradeSets>().SetShaded(UpgradeStats.ShadedBits(UpgradeType));
            }

            else
            {
               // When the player cannot afford it, nothing changes apart from this log line.
               print("SHOW BUY MONEY MESSAGE");
            }
        }

    }


    void OnExitPress(GameObject o)
    {
        GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
        // The handler is attached only when Quit is pressed, so the window is destroyed only after
        // an outgoing swipe that this press started.
        GetComponent<Swipe>().OnOutTransition += TransitionedOut;
        GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
             
        
    }

    void TransitionedOut(Swipe s)
    {
        Destroy(gameObject);
    }
}
