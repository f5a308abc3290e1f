/*
 * Runs an upgrade screen that passes its stat queries through to UpgradeStats. Start hooks the
 * child Swipe's out-transition to OnExit and wires the quit button. Like the other screens, it
 * then drops its own cameras and records itself as ScreenSync.LastScene. Update fades the darkbg
 * sprite in, or out and then destroys the screen once the swipe is outgoing, and shows the saved
 * mineral count. Quitting hands control back to PreviousScreen, or else loads LastScreenName
 * additively.
 */
using UnityEngine;
using Obnodor;

public class Upgrades : ScreenSync {

	public GameObject UpgradeHeader;
	public GameObject UpgradeDetailText;
	public GameObject RocketMagnet;
	public GameObject LaserTurret;
	public GameObject QuitButton;
	public GameObject TripleRocket;
	public GameObject HealthButton;
	public GameObject UpgradeBar;
	public GameObject MeteorSizeButton;
	public GameObject UpgradeCost;
	public GameObject MineralCount;
	/// <summary>
	/// Static return targets; OnQuitClick clears both, so each opening of this screen must set them
	/// again.
	/// </summary>
	public static ScreenSync PreviousScreen = null;
	public static string LastScreenName = string.Empty;

	
	public float MeteorSize { get { return UpgradeStats.MeteorSize; } }
    
	public float LaserPercent { get { return UpgradeStats.LaserPercent; } }
	
	public int MagnetPercent { get { return PlayerPrefs.GetInt("magnet"); } }
	
	public void SetShadedBits(UpgradeBit.UpgradeType type, int val)
	{
		UpgradeStats.SetShadedBits(type, val);
	}
	
	public int ShadedBits(UpgradeBit.UpgradeType type)
	{
		return UpgradeStats.ShadedBits(type);
	}
	void ResetUpgradePositions() 
	{
	}
	void OnExit(Swipe s)
	{
		Destroy(gameObject);
		
	}
	void Start ()
	{
		OnFocus(ScreenSync.LastScene);
		ResetUpgradePositions();
		GetComponentInChildren<Swipe>().OnOutTransition += new Swipe.TransitionedOut(OnExit);
		QuitButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnQuitClick);
		OnLaserClick(LaserTurret);
		if(ScreenSync.LastScene != null)
		{
			if(Game.Cam != null)
			{
				for(int i = 0; i < transform.GetChildCount(); i++)
				{
					if(transform.GetChild(i).name.IndexOf("Camera") >= 0)
					{
						Destroy(transform.GetChild(i).gameObject);
					}
				}
			}
		}
		ScreenSync.LastScene = this;
	}
	void Update ()
	{
		ResetUpgradePositions();
		var darkBG = transform.FindChild("darkbg").GetComponent<tk2dSprite>();
		var c = darkBG.color;

		if(GetComponentInChildren<Swipe>().SwipesState == Swipe.SwipeState.OUTGOING)
		{
			if(GetComponent<BoxCollider>() != null)
			{
				// The collider is removed so the screen stops blocking input while it fades.
				Destroy(GetComponent<BoxCollider>());	
			}
			c.a = Interpolation.LinearMoveTowards(c.a, 0f, 5.8f);
			// The screen is destroyed once the alpha reaches 0; the return skips writing the
			// colour back to an object that is being destroyed.
			if(c.a == 0f)
			{
				Destroy(gameObject);
				return;
			}
		}
		else
		{
			// Fading in (1.8) is slower than fading out (5.8).
			c.a = Interpolation.LinearMoveTowards(c.a, 0.8f, 1.8f);
		}
		darkBG.color = c;
		MineralCount.GetComponent<Numbers>().DisplayNumber = PlayerPrefs.GetInt("Minerals").ToString();
	}
	void OnQuitClick(GameObject obj)
	{
		GetComponentInChildren<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
		// A live previous screen is faded back in; the named level is reloaded only when no such
		// screen is held.
		if(PreviousScreen != null)
		{
			PreviousScreen.FadeBackIn();
		}
		else
		{
			if(!string.IsNullOrEmpty(LastScreenName))
			{
				Application.LoadLevelAdditiveAsync(LastScreenName);
			}
		}
		PreviousScreen = null;
		LastScreenName = string.Empty;
	}
	void OnUpgradeClick(GameObject but)
	{
	}
	
	void OnHealthClick(GameObject but)
	{
	}
	void OnMeteorSizeClick(GameObject but)
	{
	}
	void OnTripleRocketClick(GameObject but)
	{
	}
	void OnLaserClick(GameObject but)
	{
	}
	void OnMagnetClick(GameObject but)
	{
	}
	void SetBarForActive() 
	{
	}
}
