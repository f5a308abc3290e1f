using UnityEngine;

public class CustomizeButton : MonoBehaviour {

	tk2dSprite m_lock;
	// Use this for initialization
	void Start () 
	{
		m_lock = transform.FindChild("Lock").GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		string name = transform.name.ToLower();
		
		string frame = name;
		
		if ((name.IndexOf("guy1") > -1
			|| name.IndexOf("guy2") > -1
			|| name.IndexOf("gal1") > -1
			|| name.IndexOf("gal2") > -1)
			&& PlayerPrefs.GetInt(name) > 0)
		{//if this is a face button that we already have access to
			frame = PlayerPrefs.GetString("Face"); //display the face we have already got
		}
		else if ( !(name.IndexOf("guy1") > -1
				    || name.IndexOf("guy2") > -1
				    || name.IndexOf("gal1") > -1
				    || name.IndexOf("gal2") > -1) )
		{//if this is any other button
			frame = PlayerPrefs.GetString("Face") + "_" + name; //display the appropriate hat, hair, etc for our selected face
		}
		
		if (PlayerPrefs.GetInt(frame) > 0)
		{
			m_lock.color = new Color(0,0,0,0);
		}
		else
		{
			m_lock.color = Color.white;
		}
	}
}
