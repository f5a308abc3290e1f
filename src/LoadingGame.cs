/*
 * Drives the loading screen. It shows a random sponsor message, waits three seconds, then creates
 * the LoadGameLevel child that loads the game scene. Once that child reports ready, the screen
 * fades in a play button and waits for a tap to destroy itself. IsAlive is true from Start until
 * OnDestroy, and Game reads it to hold back its countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingGame : MonoBehaviour 
{
	
	
	public static bool IsAlive = false;
	bool m_fadeOut = false;
	public GameObject LoadingText;
	public tk2dSprite Background;
	
	public GameObject LoadGame;
	
	public tk2dSprite PlayButton;
	
	public TextMesh Sponsor; 
	
	LoadGameLevel LoadLevel;
	
	static List<string> SponsorMessages;
	
	/// <summary>
	/// Fills the shared message list once per process, before first use.
	/// </summary>
	static LoadingGame()
	{
		List<string> messages = new List<string>();
		
		messages.Add("Please consider our sponsors message, \nthey keep the lights on at Ixdalor HQ :)");
		
		messages.Add("This game, made free for you by...");
		
		messages.Add("Thanks for playing Meteor Mania! :D");
		
		messages.Add("We worked hard to bring you this game,\nplease consider our sponsors message");
		
		messages.Add("Made free by the good people at...");
		
		SponsorMessages = messages;
	}
	// Use this for initialization
	void Start () 
	{
		Sponsor.text = SponsorMessages[Interpolation.RandomIntInRage(0, SponsorMessages.Count)];
		
		print(Sponsor.text);
		
		IsAlive = true;
		
		UIStuff.Pause = true;
		
		// The message stays hidden until the AdShown message arrives.
		Sponsor.gameObject.active = false;
		
		JabSingleton<JabberAdManager>.Instance.ShowLoadingBlock();
	}
	void AdShown()
	{
		if(Sponsor != null)
		    Sponsor.gameObject.active = true;
	}
	private float m_extensionTimer = 3;
	void FixedUpdate () 
	{
		// Fade-out phase: the text slides down 2 units per step and the play button moves toward
		// full alpha. A mouse-button release destroys this object, which clears IsAlive and hides
		// the ad loading block.
		if(m_fadeOut)
		{
			m_extensionTimer -= Time.fixedDeltaTime;
			LoadingText.transform.position -= Vector3.up * 2;
			
			float alpha = PlayButton.color.a;
			
			alpha = Interpolation.LinearMoveTowards(alpha, 1, 1);
			
			PlayButton.color = new Color(1,1,1,alpha);
			

			if(Input.GetMouseButtonUp(0))
			{
				Destroy(gameObject);
			}
			LoadingText.transform.Rotate(Vector3.up);
		}
		else
		{
			// The three-second timer counts down first, and the frame it crosses zero the level
			// loader is created as a child. Later steps only poll the loader's ready flag.
			if(m_extensionTimer >= 0)
			{
				m_extensionTimer -= Time.deltaTime;
				if(m_extensionTimer < 0)
				{
					LoadLevel = (Instantiate(LoadGame) as GameObject).GetComponent<LoadGameLevel>();
					LoadLevel.transform.parent = transform;
				}
			}
			else
			{
				m_fadeOut = LoadLevel.ReadyForGame;
			}
			LoadingText.transform.Rotate(Vector3.up);
			
			float value = Background.color.a;
			
			value = Interpolation.LinearMoveTowards(value, 1,0.1f);
			
			value = 1;
			Background.color = new Color(1,1,1, value);
		}
	}
	
	void OnDestroy()
	{
		IsAlive = false;
		
		if(JabSingleton<JabberAdManager>.IsAlive)
		    JabSingleton<JabberAdManager>.Instance.HideLoadingBlock();
	}
}
