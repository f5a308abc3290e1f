/*
 * Loads the "Game" scene additively and asynchronously, then sets ReadyForGame, which LoadingGame
 * polls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadGameLevel : MonoBehaviour 
{
	
	public bool ReadyForGame;
	// Use this for initialization
	IEnumerator  Start () 
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Game");
		yield return async;
		
		ReadyForGame = true;
	}
}
