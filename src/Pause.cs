/*
 * Runs the in-game pause overlay. Start wires the buttons and freezes every scene rigidbody by
 * making it kinematic. It then drops its own child cameras when another screen came first and a
 * game camera exists, and records itself as ScreenSync.LastScene. Each frame, Update fades WhiteBG
 * toward 0.8 alpha, or toward 0 once the GoalScreen child starts leaving. Resume and Retry detach
 * GoalScreen, send it out and subscribe to its destruction, where GoalRestart removes the overlay
 * and GoalDestroyed also reloads the Game level.
 */
using UnityEngine;
using System.Collections.Generic;
using Obnodor;

public class Pause : ScreenSync {
	public GameObject ResumeButton;
	public GameObject QuitButton;
	public GameObject UpgradeButton;
	public GameObject RetryButton;
	public tk2dSprite WhiteBG;
	/// <summary>
	/// Static, so it outlives this overlay; it is filled only while empty, because Dictionary.Add
	/// throws on a rigidbody key that is already present.
	/// </summary>
	static Dictionary<Rigidbody, Vector3> m_velocitySaves = new Dictionary<Rigidbody, Vector3>();
	GameObject goalScreen = null;
	void Start () 
	{
		OnFocus(ScreenSync.LastScene);
		ResumeButton.GetComponent<UIButton>().OnExecute+= new UIButton.Execute(OnResume);
		if(UpgradeButton != null)
		{
			UpgradeButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnUpgrade);
		}
		if(QuitButton != null)
		{
			QuitButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnQuit);
		}
		if(RetryButton != null)
		{
			RetryButton.GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnRetry);
		}
		// Sleep thresholds this high put any moving body to sleep, so the simulation halts while
		// paused.
		Physics.sleepVelocity = 100000;
		Physics.sleepAngularVelocity = 1000000;
		if(m_velocitySaves.Count == 0)
		{
			var objs = UnityEngine.Object.FindSceneObjectsOfType(typeof(Rigidbody));
			foreach(var o in objs)
			{
				var rigbodyBit = o as Rigidbody;
			
				m_velocitySaves.Add(rigbodyBit, rigbodyBit.velocity);
				// Making the body kinematic stops physics from moving it; its speed before the
				// pause is kept in the map.
				rigbodyBit.isKinematic = true;
			}
		}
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
		
		if(goalScreen == null)
		{
			// Cached on the first frame, because OnResume and OnRetry later unparent GoalScreen
			// and FindChild can no longer reach it.
			goalScreen = transform.FindChild("GoalScreen").gameObject;
		}
		if(goalScreen.GetComponent<GoalScreen>().m_State == HelperBox.HelperState.OUTGOING)
		{
			transform.FindChild("Title").GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
		}
		
		if(goalScreen.GetComponent<GoalScreen>().m_State == HelperBox.HelperState.OUTGOING)
		{
			Color c = WhiteBG.color;
			c.a = Interpolation.LinearMoveTowards(c.a, 0f, 4f);
			// The collider is removed so the fading background stops catching input.
			if(WhiteBG.gameObject.collider != null)
			{
				Destroy(WhiteBG.gameObject.collider);
			}
			WhiteBG.color = c;
		}
		else
		{
			Color c = WhiteBG.color;
			c.a = Interpolation.LinearMoveTowards(c.a, 0.8f, 4f);
			WhiteBG.color = c;
		}
		
	}
	void GoalDestroyed(GoalScreen s)
	{
		Destroy(gameObject);
		Application.LoadLevel("Game");
		UIStuff.Pause = false;
	}
	void GoalRestart(GoalScreen s)
	{
		Destroy(gameObject);
		UIStuff.Pause = false;
	}
	void OnRetry(GameObject o)
	{
		// GoalDestroyed runs when the detached goal box is destroyed; it removes this overlay,
		// reloads Game and clears the pause flag.
		transform.FindChild("GoalScreen").GetComponent<GoalScreen>().GoalBoxDestroyed += new GoalScreen.OnGoalBoxDestroyed(GoalDestroyed);
		transform.FindChild("GoalScreen").GetComponent<HelperBox>().m_State = HelperBox.HelperState.OUTGOING;
		transform.FindChild("GoalScreen").transform.parent = null;
		// The pause flag stays set through the outgoing transition and is cleared only in
		// GoalDestroyed or GoalRestart.
		UIStuff.Pause = true;
	}
	void OnResume(GameObject o)
	{
		transform.FindChild("GoalScreen").GetComponent<GoalScreen>().GoalBoxDestroyed += new GoalScreen.OnGoalBoxDestroyed(GoalRestart);
		transform.FindChild("GoalScreen").GetComponent<HelperBox>().m_State = HelperBox.HelperState.OUTGOING;
		transform.FindChild("GoalScreen").transform.parent = null;
		UIStuff.Pause = true;
	}
	void OnQuit(GameObject o)
	{
		Application.LoadLevel("MainMenu");
	}
	void OnUpgrade(GameObject o)
	{
		
		// Loading additively keeps the overlay and the game scene in place under the upgrade
		// screen.
		Application.LoadLevelAdditive("upgrade");
	}
}
