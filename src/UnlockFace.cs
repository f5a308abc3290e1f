/*
 * A purchase popup for one accessory. SetPrice and SetIcon fill in the "Price" and "Accessory"
 * children. OnBuy reads the price back from the displayed text and takes it from "Minerals". If
 * the balance would go negative, a PurchaseCoins prompt appears and the popup stays open. On
 * success, the accessory is unlocked and applied, and the popup swipes out; it destroys itself
 * when the swipe ends.
 */
using UnityEngine;

public class UnlockFace : MonoBehaviour {

    public Portrait CharacterFace;
    public GameObject PurchaseCoins;
    // Use this for initialization
	void Start () 
	{

        //button scripts
        transform.FindChild("Quit").GetComponent<UIButton>().OnExecute += OnExit;
        // Quit and a successful buy both close through the outgoing swipe, which ends in
        // OnTransitionOut.
        transform.FindChild("Upgrade").GetComponent<UIButton>().OnExecute += OnBuy;
        //swipe outing transition scripts
        GetComponent<Swipe>().OnOutTransition += OnTransitionOut;

	}
    public void SetPrice(int num)
    {
        // The price is kept only as display text; OnBuy parses it back, so the text must hold a
        // plain integer.
        transform.FindChild("Price").GetComponent<Numbers>().DisplayNumber = num.ToString();
    }

    public void SetIcon(string icon)
    {
        transform.FindChild("Accessory").GetComponent<tk2dSprite>().SpriteName = icon;
    }
	void OnTransitionOut(Swipe s)
	{
		Destroy(gameObject);
	}


    void OnExit(UnityEngine.Object sender)
    {
        GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
    }
	//Can only activate if the player has enough Minerals
    void OnBuy(object sender) //sender isnt the same as everything else for some reason
    {
        // For example, 120 minerals and a price of 100 leave 20, so the purchase goes ahead; a
        // price of 150 gives -30 and is refused.
        int balanceAfterPurchase = PlayerPrefs.GetInt("Minerals") - int.Parse(transform.FindChild("Price").GetComponent<Numbers>().DisplayNumber);
        if (balanceAfterPurchase >= 0)
        {
            PlayerPrefs.SetInt("Minerals", balanceAfterPurchase);
        }

        else
        {
            GameObject hack = GameObject.Instantiate(PurchaseCoins) as GameObject;
            hack.transform.parent = transform;
            hack.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
            return;
        }

		// The unlock is saved under the accessory's sprite name in lower case, with the value 1.
		PlayerPrefs.SetInt(transform.FindChild("Accessory").GetComponent<tk2dSprite>().SpriteName.ToLower(), 1);
        CharacterFace.SetSomething(transform.FindChild("Accessory").GetComponent<tk2dSprite>().SpriteName);

        OnExit(null);
        print("MINERALS: " + PlayerPrefs.GetInt("Minerals"));
        print("PRICE: " + int.Parse(transform.FindChild("Price").GetComponent<Numbers>().DisplayNumber));
    }
	// Update is called once per frame
	void Update () 
	{
	
	}
}
