/*
 * Fades comic panels in one by one after a per-panel delay measured in real time, so the game's
 * time scale does not affect it. Panels join a shared static list in the order they begin fading
 * in, and OnDestroy takes them out again. A panel flagged DestroyPreviousFramesOnLoad clears every
 * panel listed before it. The panel named Story5a also loads the main menu five seconds after its
 * delay ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComicPanel : MonoBehaviour {
	
	public int MilliSecondsBeforePlay;
	public bool DestroyPreviousFramesOnLoad;
	float MilliSeconds;
	
	/// <summary>
	/// Shared by every panel, oldest first; the front-trimming loop in Update depends on this
	/// order.
	/// </summary>
	static List<ComicPanel> m_AllFadedInPanels = new List<ComicPanel>();
	
	void Start()
	{
		GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		MilliSeconds = Time.realtimeSinceStartup;
	}
	void OnDestroy()
	{
		m_AllFadedInPanels.Remove(this);
	}
	void Update()
	{
		// Elapsed real time since Start, in milliseconds; a delay of 1500 starts the fade once 1.5
		// s have passed.
		float MilliSec = Time.realtimeSinceStartup - MilliSeconds;
		MilliSec *= 1000;
		
		if (MilliSec > MilliSecondsBeforePlay)
		{	
			Color temp = GetComponent<tk2dSprite>().color;
			temp.a = Interpolation.LinearMoveTowards(temp.a,1, 3);
			GetComponent<tk2dSprite>().color = temp;
			if (m_AllFadedInPanels.IndexOf(this) < 0) 
				m_AllFadedInPanels.Add(this);
			
			if (transform.name=="Story5a" && MilliSec > MilliSecondsBeforePlay + 5000)
			{
				Application.LoadLevel("MainMenu");
			}
			
			//destroy preceding frames so that you can go back to older frames
			if (DestroyPreviousFramesOnLoad)
			{
				// Ends when this panel reaches the front, which is certain because it was added
				// just above.
				while (m_AllFadedInPanels[0] != this)
				{
					Object.Destroy(m_AllFadedInPanels[0].gameObject);
					m_AllFadedInPanels.RemoveAt(0);
				}
			}
		}
	}
}
