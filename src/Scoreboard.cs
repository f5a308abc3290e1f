/*
 * Keeps the run's score in a static field that any code changes through OffsetScore and reads
 * through CurrentScore. Start spawns a left-aligned Numbers display as a child, and Update copies
 * the score into it each frame. OnDestroy writes the score to the "GameScore" pref and resets it
 * to 0 for the next game.
 */
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    static int Score = 0;
    public GameObject Numbers;
    GameObject NumDisplay;
	// Use this for initialization
	void Start ()
    {
        NumDisplay = Instantiate(Numbers,transform.position,Quaternion.identity) as GameObject;
        NumDisplay.GetComponent<Numbers>().DisplayNumber="0";   
        NumDisplay.GetComponent<Numbers>().CenterAlign = false;
        NumDisplay.transform.parent = transform;
        
        NumDisplay.transform.localScale = Vector3.one;
	}
	
	// Update is called once per frame
	void Update ()
    {        
        NumDisplay.GetComponent<Numbers>().DisplayNumber = Score.ToString();
        NumDisplay.GetComponent<Numbers>().transform.position = transform.position;
	}
    
    void OnDestroy()
    {            
        int Val = PlayerPrefs.GetInt("Minerals");
        Val+=Score;
        PlayerPrefs.SetInt("GameScore",Score);   
        Score = 0;
    }  
    
    public static int CurrentScore
    {
        get
        {
            return Score;
        }
    }
    
    public static void OffsetScore(int num)
    {
        Score+=num;    
    }     
}
