/*
 * Shows the end-of-round results and lets the player retry, upgrade or quit. Start fills the
 * score, best hit streak and time from Scoreboard, MeteorHitStreak and
 * GameUIControlCenter.ManualTime, doubling the score when the "Doubler" pref is above 0. Retry
 * swipes the screen out and starts a timer, and Update then calls OnOut, which clears the pause
 * and starts play again.
 */
using UnityEngine;
using Obnodor;

public class ResultScreen : ScreenSync {
	public GameObject RetryButton;
	public GameObject QuitButton;
	public GameObject UpgradeButton;
	public TextMesh Score;
	public TextMesh HitStreak;
	public TextMesh TimeSpent;
	public TextMesh Total;
	bool StartTimer;
	float OutTimer = 0f;
	void Start ()
	{
		OnFocus(ScreenSync.LastScene);
		QuitButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(Quit);
		RetryButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(Retry);
		UpgradeButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(Upgrade);
		Score.text = Scoreboard.CurrentScore.ToString();
		if(PlayerPrefs.GetInt("Doubler") > 0)
		{
			Score.text += " x 2 = "+Scoreboard.CurrentScore*2;
		}
		HitStreak.text = MeteorHitStreak.MaxHitCount.ToString();
		var s = Interpolation.MillisecondsToFormattedString(GameUIControlCenter.ManualTime * 2000f);
		int startPos = s.IndexOf(".");
		int endPos = s.IndexOf(":");
		
		// The formatted time is trimmed only when it holds both ':' and '.'; otherwise it is shown
		// unchanged.
		if(startPos >= 0 && endPos >= 0)
		{	
			s = s.Substring(s.IndexOf(":") + 1, s.IndexOf("."));
		}
		TimeSpent.text = s;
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
		if(PlayerPrefs.GetInt("Doubler") <= 0)
		{
			// Total is the whole seconds plus score plus best streak, e.g. 12.7, 40 and 5 give 57,
			// or 97 with the doubler.
			Total.text = ((int)GameUIControlCenter.ManualTime + Scoreboard.CurrentScore + MeteorHitStreak.MaxHitCount).ToString();
		}
		else
		{
			Total.text = ((int)GameUIControlCenter.ManualTime + Scoreboard.CurrentScore*2 + MeteorHitStreak.MaxHitCount).ToString();
		}
		ScreenSync.LastScene = this;
	}
	void Update ()
	{
		if(StartTimer)
		{
			// Dividing by timeScale turns the scaled frame time back into real seconds, so the
			// 0.33 s delay holds even while time is slowed.
			OutTimer += Time.deltaTime / Time.timeScale;
			if(OutTimer > 0.33f)
			{
				OnOut(null);
			}
		}
		
	}
	void Upgrade(GameObject o)
	{
		Application.LoadLevelAdditiveAsync("upgrade");
		
	}
	void OnOut(Swipe s)
	{
		UIStuff.Pause = false;
		Game.Play(true);
	
	}
	void Retry(GameObject o)
	{
		StartTimer = true;
		GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
	}
	void Quit(GameObject o)
	{
		Application.LoadLevel("mainmenu");
	}
}
