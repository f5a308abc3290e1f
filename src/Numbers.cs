/*
 * Renders the string in DisplayNumber as a row of tk2dSprite characters. Update rebuilds the row
 * whenever DisplayNumber differs from the last built string and copies this object's sprite color
 * to every character each frame. BuildNumber clones the m_Number prefab once per character, picks
 * the sprite named Suffix plus that character and parents it here. FlushNumberSizes then lays the
 * characters out left to right by their rendered width and optionally centers them. Callers only
 * need to assign DisplayNumber.
 */
using UnityEngine;
using System.Collections.Generic;

public class Numbers : MonoBehaviour
{  
    public GameObject m_Number;
    
    private List<tk2dSprite> m_NumberParts = new List<tk2dSprite>();
    
    public string DisplayNumber;
    
    public bool CenterAlign = true;
    public string Suffix = "n";
    /// <summary>
    /// Each character's width is multiplied by this when advancing, so values below 1 make
    /// neighbours overlap.
    /// </summary>
    public float CharacterSeperationPercent = 1;

    tk2dSprite MySprite;
    string currentNumber = "0";
	// Use this for initialization
	void Start ()
    {
        MySprite = GetComponent<tk2dSprite>();
	}
    
    public void OffsetScore(int val)
    {
        // DisplayNumber must hold a plain integer, or int.Parse throws a FormatException.
        int score = int.Parse(DisplayNumber);
        score += val;
        DisplayNumber = score.ToString();
    }
    
    /// <summary>
    /// The character objects are destroyed whenever this component is disabled.
    /// </summary>
    void OnDisable()
    {
        foreach(tk2dSprite spr in m_NumberParts)
        {
            Destroy(spr.gameObject);
        }
    }
    
	// Update is called once per frame
	void Update ()
    {
        if(currentNumber != DisplayNumber)
        {
            BuildNumber();
        }
        
        foreach(tk2dSprite spr in m_NumberParts)
        {
            spr.color = MySprite.color;
        }
	}
    
    void FlushNumberSizes()
    {    
       
        float TotalWidth = 0;
        
        float FirstMember = -1;
     
        
        for(int i = 0; i < m_NumberParts.Count; i++)
        {
            GameObject NumberPart = m_NumberParts[i].gameObject;
            NumberPart.transform.position = transform.position +
                new Vector3(TotalWidth,0,0);
            
            // Scale is reset first so the width is measured at unit scale.
            NumberPart.transform.localScale = Vector3.one;
            //must be acquired after scale reset to work :)
            TotalWidth += NumberPart.GetComponent<MeshRenderer>().bounds.size.x * CharacterSeperationPercent;               
            
            // Overlapping characters each get a slightly smaller z, 0.001 per index, so they don't
            // share one depth.
            if(CharacterSeperationPercent != 1)
            {
                Vector3 pos = NumberPart.transform.position;
                pos.z -= 0.001f * i;
                NumberPart.transform.position = pos;
            }
            
            // After the first pass this holds the first character's own width.
            if(FirstMember < 0)
            {
                FirstMember = TotalWidth;
            }
        }
        
        if(!CenterAlign)
        {
            return;
        }
        // Example: three characters 1 unit wide at positions 0, 1 and 2 give TotalWidth 3,
        // FirstMember 1 and an offset of 1, moving them to -1, 0 and 1.
        float Offsety = (TotalWidth/2) - (FirstMember/2);   
        foreach(tk2dSprite spr in m_NumberParts)
        {
            spr.transform.position = new Vector3(
                spr.transform.position.x - Offsety,
                spr.transform.position.y,
                spr.transform.position.z);
        }
    }
    
    public float Width
    {
        // This sums raw renderer widths and ignores CharacterSeperationPercent.
        get{            
            float TotalWidth = 0;
            
            for(int i = 0; i < m_NumberParts.Count; i++)
            { 
                TotalWidth += m_NumberParts[i].GetComponent<MeshRenderer>().bounds.size.x;                
            }
            
            return TotalWidth;
        }
    }
    
    void BuildNumber()
    {
        foreach(tk2dSprite spr in m_NumberParts)
        {
            Destroy(spr.gameObject);
        }
        
        m_NumberParts.Clear();
        
        foreach(char digit in DisplayNumber.ToCharArray())
        {
            Object GameObj = Instantiate(m_Number);
            
            tk2dSprite MySpr = (GameObj as GameObject).GetComponent<tk2dSprite>();
            
            // With Suffix "n" the digit '7' looks up "n7". An unmatched name falls back to sprite
            // 0.
            MySpr.spriteId = SpriteIDFromName(Suffix + digit.ToString(),MySpr);            
            (GameObj as GameObject).transform.localScale = Vector3.one;
            
            (GameObj as GameObject).transform.parent = transform;
                       
            m_NumberParts.Add(MySpr);
        }
        
        // Empty input builds no characters, and both DisplayNumber and currentNumber become "0".
        if(string.IsNullOrEmpty(DisplayNumber))
        {
            DisplayNumber = "0";
        }
        
        currentNumber = DisplayNumber;
        
        FlushNumberSizes();
    }
    
    int SpriteIDFromName(string name,tk2dSprite s)
    {
        // Linear search, and the first definition with the exact name wins.
        tk2dSpriteDefinition [] sprites = s.collection.spriteDefinitions;
        for(int i = 0; i < sprites.Length; i++)
        {
            if(sprites[i].name == name)
            {
                return i;
            }
        }
        
        return 0;
    }
}
