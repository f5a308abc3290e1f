/*
 * Runs the character customisation screen over a Portrait. Start loads the portrait from
 * PlayerPrefs and wires quit and the swipe transitions. It then hooks each button under
 * BaseCharacterButtons to OnClick and keeps their sprites for Update. Each frame, Update renames
 * those sprites to match the current face, shows the mineral count and saves the portrait. Items
 * are unlocked per face through an unlock window.
 */
using UnityEngine;

public class characterselect : ScreenSync {
	
	public GameObject UnlockWindow;
	public static ScreenSync PreviousScreen = null;
	public static string LastScreenName = string.Empty;
	Portrait Character;
	/// <summary>
	/// Holds sprites; Start's local variable of the same name holds the UIButtons instead.
	/// </summary>
	tk2dSprite[] CustomizeButtons;
	private void OnTransitionIn(Swipe s)
	{
	}
	private void OnOutTransition(Swipe s)
	{
		Destroy(gameObject);
	}
	void OnQuit(GameObject _obj)
	{
		if(PreviousScreen != null) PreviousScreen.FadeBackIn();
		GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
		Character.SaveToPlayerPrefs();
	}
	// Use this for initialization
	void Start () 
	{
		Character = transform.FindChild("Portrait").GetComponent<Portrait>();
		Character.LoadPortraitFromPlayerPrefs();
		transform.FindChild("Quit").GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnQuit);
		GetComponent<Swipe>().OnInTransition += new Swipe.TransitionedIn(OnTransitionIn);
		GetComponent<Swipe>().OnOutTransition += new Swipe.TransitionedOut(OnOutTransition);
		UIButton[] CustomizeButtons = transform.FindChild("BaseCharacterButtons").GetComponentsInChildren<UIButton>();
		foreach(UIButton r in CustomizeButtons)
		{
			r.OnExecute += new UIButton.Execute(OnClick);
		}
		this.CustomizeButtons = transform.FindChild("BaseCharacterButtons").GetComponentsInChildren<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		foreach(tk2dSprite obj in CustomizeButtons)
		{
			string val = obj.SpriteName;
			val = val.ToLower();
			if(val.IndexOf("_") >= 0)
			{
				// The substring keeps the underscore, so "gal1_hat" shown under face "guy2"
				// becomes "guy2_hat".
				val = val.Substring(val.IndexOf("_"));
				val = Character.GetFace() + val;
				obj.SpriteName = val;
			}
		}
		transform.FindChild("MineralCount").GetComponent<Numbers>().DisplayNumber = PlayerPrefs.GetInt("Minerals").ToString();
		Character.SaveToPlayerPrefs();
	}
	void OnClick(object sender)
	{
		string name = (sender as GameObject).name;
		name = name.ToLower();
		
		string unlock_name = name;
		// A face button uses its own name as the unlock key; a locked face falls through to the
		// unlock window below.
		if(name.IndexOf("guy1") > -1 || name.IndexOf("guy2") > -1 || name.IndexOf("gal1") > -1 || name.IndexOf("gal2") > -1)
		{
			if(PlayerPrefs.GetInt(name) > 0)
			{
				Character.SetFace(name);
			}
		}
		else
		{
			// Items are unlocked per face, e.g. face "guy1" and button "hat3" give the key
			// "guy1_hat3".
			unlock_name = Character.GetFace().ToLower()+"_"+name;
		}
		if(PlayerPrefs.GetInt(unlock_name) <= 0)
		{
			GameObject g = Instantiate(UnlockWindow) as GameObject;
			g.transform.parent = transform;
			g.transform.localPosition = new Vector3(0f,-1.3f, -5f);
			// Every unlock window is priced at 300.
			g.GetComponent<UnlockFace>().SetPrice(300);
			g.GetComponent<UnlockFace>().SetIcon(unlock_name);
			g.GetComponent<UnlockFace>().CharacterFace = Character;
			return;
		}
		// The checks run in this order and the first match wins, so a name holding both "hat" and
		// "hair" is set as a hat.
		if(unlock_name.IndexOf("hat") >= 0)
		{
			Character.SetHat(unlock_name);
		}
		else if(unlock_name.IndexOf("hair") >= 0)
		{
			Character.SetHair(unlock_name);
		}
		else if(unlock_name.IndexOf("glasses") >= 0)
		{
			Character.SetGlasses(unlock_name);
		}  
		
	}	
	void TransitionedOut(Swipe s)
	{
		Destroy(gameObject);
	}
}
