/*
 * Tracks the current and previous ScreenSync scene in static fields. OnFocus moves the current
 * scene into LastScene, and OnDestroy clears LastScene if it still points at this scene.
 */
using UnityEngine;

public class ScreenSync : MonoBehaviour 
{
	public static ScreenSync CurrentScene;
	public static ScreenSync LastScene = null;
	
	public virtual void FadeBackIn()
	{
	}
	
	public virtual void OnFocus(MonoBehaviour lastScene)
	{
			if(CurrentScene == null)
			{
				LastScene = this;
			}
			else
			{
				LastScene = CurrentScene;
			}
			
			CurrentScene = this;
	}
		
	protected virtual void OnDestroy()
	{
		CurrentScene = this;
		
		if(LastScene == this)
			LastScene = null;
	}
}
