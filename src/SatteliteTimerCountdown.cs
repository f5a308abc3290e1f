using UnityEngine;

public class SatteliteTimerCountdown : MonoBehaviour
{
    public GameObject Numbers;    
    float Timer = 0;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(UIStuff.Pause)
        {
            return;
        }
        
        Timer+=Time.deltaTime * 2;
        
        if(Timer > 10)
        {
            Timer = 0;
            SatteliteMaker.MakeSattelite();
        }  
	}
}
