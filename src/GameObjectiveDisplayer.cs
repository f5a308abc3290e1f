/*
 * Queues completed objective descriptions from any caller through the static AddObjective, with
 * newlines turned into spaces, and on the next Update spawns one SuccessDisplay per entry under
 * this transform, setting its TaskSuccess text, then empties the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectiveDisplayer : MonoBehaviour {
	public GameObject SuccessDisplay;
	
	/// <summary>
	/// Static, so entries queued from anywhere are drained by whichever displayer updates first.
	/// </summary>
	private static List<string> CompletedObjectsToDisplay = new List<string>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		foreach(var v in CompletedObjectsToDisplay) {
			GameObject obj = Instantiate(SuccessDisplay) as GameObject;
			
			TaskSuccess success = obj.GetComponent<TaskSuccess>();
			
			success.TaskDescription = v;
			success.transform.parent = transform;
		}
		
		CompletedObjectsToDisplay.Clear();
	}
	
	public static void AddObjective(String description) {
		CompletedObjectsToDisplay.Add(description.Replace("\n", " "));
	}
}
