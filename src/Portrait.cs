/*
 * Builds a player portrait from a face sprite plus hat, glasses and hair child sprites. An
 * accessory counts as worn only while its colour alpha is non-zero, and hiding it means setting
 * alpha to 0. SetSomething routes a clicked item name to the matching setter. SetFace swaps each
 * worn accessory to the version for the new face, or hides it when PlayerPrefs has no unlock for
 * that version. SaveToPlayerPrefs and LoadPortraitFromPlayerPrefs store the look under Face, Hat,
 * Glasses and Hair, where an empty string means none.
 */
using UnityEngine;

public class Portrait : MonoBehaviour {

	tk2dSprite FaceSprite, HatSprite, GlassesSprite, HairSprite;
	
	// Use this for initialization
	void Start () 
	{
		GetChildSprites();
	}

	void GetChildSprites()
	{
		FaceSprite = transform.GetComponent<tk2dSprite>();
		HatSprite = transform.FindChild("Hat").GetComponent<tk2dSprite>();
		GlassesSprite = transform.FindChild("Glasses").GetComponent<tk2dSprite>();
		HairSprite = transform.FindChild("Hair").GetComponent<tk2dSprite>();
		
	}
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void SetSomething(string fullName)
	{
		fullName = fullName.ToLower();
		// The checks run in order, so accessory words win over face words: "guy1_hat2" goes to
		// SetHat even though it contains "guy".
		if (fullName.IndexOf("hat") >= 0)
		{
			SetHat(fullName);
		}
		else if (fullName.IndexOf("hair") >= 0)
		{
			SetHair(fullName);
		}
		else if (fullName.IndexOf("glasses") >= 0)
		{
			SetGlasses(fullName);
		}
		else if (fullName.IndexOf("guy") > -1
			 || fullName.IndexOf("gal") > -1
			 )
		{
			SetFace(fullName);
		}
	}
	
	public void SetHat(string frame)
	{
		// Picking the item already assigned toggles it on or off; picking a different item always
		// shows it. SetHair and SetGlasses follow the same rule.
		if (frame == HatSprite.SpriteName)
		{
			if (HatSprite.color.a != 0)
			{
				HatSprite.color = new Color(0,0,0,0);
			}
			else
			{
				HatSprite.color = Color.white;
			}
		}
		else
		{
			HatSprite.color = Color.white;
		}
		HatSprite.SpriteName = frame;
	}
	
	public string GetFace()
	{
		return FaceSprite.SpriteName;
	}
	
	public void SetFace(string frame)
	{
		
		FaceSprite.SpriteName = frame;
		
		// For each visible accessory, the suffix from the first underscore is kept and joined to
		// the new face name. For example, "guy1_hair1" with new face "gal2" checks the unlock key
		// "gal2_hair1".
		if (HairSprite.color.a != 0)
		{
			string HairFrame = HairSprite.SpriteName;
			HairFrame = HairFrame.Substring(HairFrame.IndexOf("_"));
			
			if (PlayerPrefs.GetInt(frame+HairFrame) > 0)
			{
				HairSprite.SpriteName = frame+HairFrame;
			}
			else
			{
				HairSprite.color = new Color(0,0,0,0);
			}
			
			
		}
		if (HatSprite.color.a != 0)
		{
			string HatFrame = HatSprite.SpriteName;
			HatFrame = HatFrame.Substring(HatFrame.IndexOf("_"));
			
			if (PlayerPrefs.GetInt(frame+HatFrame) > 0)
			{
				HatSprite.SpriteName = frame+HatFrame;
			}
			else
			{
				HatSprite.color = new Color(0,0,0,0);
			}
			
		}
		if (GlassesSprite.color.a != 0)
		{
			string GlassesFrame = GlassesSprite.SpriteName;
			GlassesFrame = GlassesFrame.Substring(GlassesFrame.IndexOf("_"));
			
			if (PlayerPrefs.GetInt(frame+GlassesFrame) > 0)
			{
				GlassesSprite.SpriteName = frame+GlassesFrame;
			}
			else
			{
				GlassesSprite.color = new Color(0,0,0,0);
			}
		}
	}
	
	public void SetHair(string frame)
	{
		if (frame == HairSprite.SpriteName)
		{
			if (HairSprite.color.a != 0)
			{
				HairSprite.color = new Color(0,0,0,0);
			}
			else
			{
				HairSprite.color = Color.white;
			}
		}
		else
		{
			HairSprite.color = Color.white;
		}
		HairSprite.SpriteName = frame;
	}
	
	public void SetGlasses(string frame)
	{
		if (frame == GlassesSprite.SpriteName)
		{
			if (GlassesSprite.color.a != 0)
			{
				GlassesSprite.color = new Color(0,0,0,0);
			}
			else
			{
				GlassesSprite.color = Color.white;
			}
		}
		else
		{
			GlassesSprite.color = Color.white;
		}
		GlassesSprite.SpriteName = frame;
	}
	
	/// <summary>
	/// Hidden accessories are saved as empty strings, and loading reads an empty string back as
	/// hidden.
	/// </summary>
	public void SaveToPlayerPrefs()
	{
		//save face
		PlayerPrefs.SetString("Face",FaceSprite.SpriteName);
		
		//save hat
		if (HatSprite.color.a != 0)
		{
			PlayerPrefs.SetString("Hat",HatSprite.SpriteName);
		}
		else
		{
			PlayerPrefs.SetString("Hat",string.Empty);
		}
		
		//save glasses
		
		if (GlassesSprite.color.a != 0)
		{
			PlayerPrefs.SetString("Glasses",GlassesSprite.SpriteName);
		}
		else
		{
			PlayerPrefs.SetString("Glasses",string.Empty);
		}
		
		//save hair
		if (HairSprite.color.a != 0)
		{
			PlayerPrefs.SetString("Hair",HairSprite.SpriteName);
		}
		else
		{
			PlayerPrefs.SetString("Hair",string.Empty);
		}
	}
	
	public void LoadPortraitFromPlayerPrefs()
	{
		// Lets this run before Start has cached the sprites.
		if (FaceSprite == null)
		{
			GetChildSprites();
		}
		
		// An empty saved Face means no portrait has been saved yet.
		if (PlayerPrefs.GetString("Face") != string.Empty)
		{
			//assign everything
			FaceSprite.SpriteName = PlayerPrefs.GetString("Face");
			HatSprite.SpriteName = PlayerPrefs.GetString("Hat");
			GlassesSprite.SpriteName = PlayerPrefs.GetString("Glasses");
			HairSprite.SpriteName = PlayerPrefs.GetString("Hair");
			
			//hide ones that are nonexistant
			if (PlayerPrefs.GetString("Hat") == string.Empty)
			{
				HatSprite.color = new Color(0,0,0,0);
			}
			if (PlayerPrefs.GetString("Hair") == string.Empty)
			{
				HairSprite.color = new Color(0,0,0,0);
			}
			if (PlayerPrefs.GetString("Glasses") == string.Empty)
			{
				GlassesSprite.color = new Color(0,0,0,0);
			}
		}
		else//no saved portrait: unlock and assign the default face and hair
		{			
			// First run: unlocks guy1 and the first hair of each of the four faces, then shows and
			// saves guy1 with its first hair and no hat or glasses.
			PlayerPrefs.SetInt("guy1",1);
			PlayerPrefs.SetInt("guy1_hair1",1);
			PlayerPrefs.SetInt("guy2_hair1",1);
			PlayerPrefs.SetInt("gal1_hair1",1);
			PlayerPrefs.SetInt("gal2_hair1",1);

			FaceSprite.SpriteName = "guy1";
			HairSprite.SpriteName = "guy1_hair1";
			
			HatSprite.color = new Color(0,0,0,0);
			GlassesSprite.color = new Color(0,0,0,0);
			
			PlayerPrefs.SetString("Face", "guy1");
			PlayerPrefs.SetString("Hair", "guy1_hair1");
		}
	}
}
