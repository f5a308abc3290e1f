using UnityEngine;

public class InitialWhiteOut : MonoBehaviour 
{
	tk2dSprite WhiteOut;
	// Use this for initialization
	void Start ()
	{
		WhiteOut = transform.FindChild("WhiteOut").GetComponent<tk2dSprite>();
		WhiteOut.color = new Color(1,1,1,0); 
	}
	
	// Update is called once per frame
	void Update () 
	{
		Color color = WhiteOut.color;
		color.a += Time.deltaTime / Time.timeScale;
		WhiteOut.color = color;
	}
	
	public bool IsDone
	{
		get{return WhiteOut.color.a >= 1;}
	}
}
