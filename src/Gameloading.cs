/*
 * Keeps a white overlay sprite on screen, starting fully opaque, and re-asserts the pause every
 * frame. While LoadOp is null or unfinished the overlay stays at full alpha. After the load and a
 * long extra delay the overlay fades out, and the object then destroys itself.
 */
using UnityEngine;

public class Gameloading : MonoBehaviour 
{
	
	AsyncOperation LoadOp;
	tk2dSprite WhiteOut;
	
	/// <summary>
	/// Counted down with scaled frame time once the load is done, and the fade starts only after it
	/// drops below zero.
	/// </summary>
	float m_extraTime = 50000;
	// Use this for initialization
	void Start () 
	{
		WhiteOut = transform.FindChild("WhiteOut").GetComponent<tk2dSprite>();
		
		WhiteOut.color = new Color(1,1,1,1);
		
		JabSingleton<JabberAdManager>.Instance.ShowLoadingBlock();
	}
	
	// Update is called once per frame
	void Update () 
	{
		float alpha = WhiteOut.color.a;
		if(LoadOp == null || !LoadOp.isDone)
		{
			alpha += Time.deltaTime / Time.timeScale;
			if(alpha > 1)
				alpha = 1;
		}
		else
		{
			m_extraTime -= Time.deltaTime;
			if(m_extraTime < 0)
				alpha -= Time.deltaTime / Time.timeScale;
		}
		WhiteOut.color = new Color(1,1,1,alpha);
		
		if(alpha <= 0)
		{
			Destroy(gameObject);
		}
		UIStuff.Pause = true;
	}
}
