/*
 * Draws a horizontal segmented bar of NumIterations pieces, with the first NumFilled pieces shown
 * as selected. Two child objects act as templates: the child named "UpgradeEdge" for both ends and
 * any other child for the middle pieces. Rebuild destroys the previous pieces, measures a piece,
 * clones and places each piece under this object's parent, then hides the templates again.
 * SetNumIterations only changes NumFilled and re-skins the pieces already built, so Rebuild must
 * first have run with the same NumIterations.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeBar : MonoBehaviour
{
    private List<GameObject> m_BarList = new List<GameObject>();
    
    public int NumIterations = 2;
    public int NumFilled = 0;
    
    

	// Use this for initialization
	void Start ()
    {   
        Rebuild(NumIterations,NumFilled);
	}

    // Update is called once per frame
	void Update ()
    {    
	
	}
    
    public void Rebuild(int numIterations,int numfilled)
    {
        NumIterations = numIterations;
        NumFilled = numfilled;
        
        
        
        
        //first clear old 
        
        foreach(GameObject bar in m_BarList)
        {
            Destroy(bar);
        } 
        
        m_BarList.Clear();
        
        Transform MiddlePiece = null;
        Transform Edge = null;
        
        // Both an "UpgradeEdge" child and at least one other child must exist. With several other
        // children, the last one becomes the middle template.
        for(int i= 0; i < transform.GetChildCount(); i++)
        {
            if(transform.GetChild(i).name == "UpgradeEdge")
            {
                Edge = transform.GetChild(i);
            }
            else
            {
                MiddlePiece = transform.GetChild(i);
            }
        }
        
        
      //make sure the meshrenders are on
         
        MeshRenderer Mesh = MiddlePiece.GetComponent<MeshRenderer>();
        // The templates are hidden at the end of every Rebuild and clones copy that state, so the
        // templates are switched back on before cloning.
        Mesh.enabled = true;
        
        Mesh = Edge.GetComponent<MeshRenderer>();
        Mesh.enabled = true;

        
        float OneSize = MiddlePiece.GetComponent<MeshRenderer>().bounds.size.x;     
        
        float MySize = OneSize * NumIterations;
        
        float Center = MySize/2;
        
        // Example: OneSize 1 and NumIterations 4 give MySize 4, Center 2 and a first piece at x -
        // 1.5.
        float First = transform.position.x-Center + (OneSize/2);
        
        for(int i = 0; i < NumIterations; i++)
        {
            //make the first and the last round and the rest square
            GameObject Bar = null;
            // With NumIterations 1 the single piece is an edge and is mirrored.
            if(i == 0 || i == NumIterations-1)
            {
                //end one
                Bar = Instantiate(Edge.gameObject) as GameObject;
                if(i == 0)
                {                    
                    Vector3 Scale = Bar.GetComponent<tk2dSprite>().scale;
                    // Negating x mirrors the edge sprite so the left end faces outward.
                    Scale.x*=-1;
                    Bar.GetComponent<tk2dSprite>().scale = Scale;
                     
                }
                
                // Unfilled pieces keep the template's sprite.
                if(i < NumFilled)
                { 
                    Bar.GetComponent<tk2dSprite>().spriteId = 
                    Bar.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebaredgeselected");
                }
            }
            else
            {
                Bar = Instantiate(MiddlePiece.gameObject)as GameObject;
                
               
                if(i < NumFilled)
                { 
                    Bar.GetComponent<tk2dSprite>().spriteId = 
                    Bar.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebarmiddleselected");
                }
            }
            
            // Pieces go under this object's parent, not under this object, so the child scan above
            // only ever finds the two templates.
            Bar.transform.parent = transform.parent;
            
            
            Vector3 Pos = transform.position;
            Pos.x = First;
            
            Bar.transform.position = Pos;
            
            
            // Stepping by 0.95 of a piece overlaps neighbours slightly, so with 4 pieces of width
            // 1 they sit at -1.5, -0.55, 0.4 and 1.35 from the center.
            First+=OneSize * 0.95f;
            
            
            m_BarList.Add(Bar);
        }
                                
        Mesh = MiddlePiece.GetComponent<MeshRenderer>();
        Mesh.enabled = false;
        
        Mesh = Edge.GetComponent<MeshRenderer>();
        Mesh.enabled = false;
        
    }
    
    public void SetNumIterations(int val)
    {
        NumFilled = val;        
     
        //do shading with the list
        
        for(int i = 0; i < NumIterations; i++)
        {
            // m_BarList must hold at least NumIterations pieces, or indexing throws
            // ArgumentOutOfRangeException.
            GameObject Bar = m_BarList[i];
            
                //make the first and the last round and the rest square
            if(i == 0 || i == NumIterations-1)
            {
                if(i == 0)
                {
                    Vector3 Scale = Bar.GetComponent<tk2dSprite>().scale;                    
                    // The edge is flipped only while x is still positive, so repeated calls keep
                    // the left end mirrored instead of toggling it.
                    if(Scale.x > 0)
                    {
                        Scale.x*=-1;
                        Bar.GetComponent<tk2dSprite>().scale = Scale;
                    }
                }
                
                // Unlike Rebuild, unfilled pieces are reset to the plain sprite, so the filled
                // count can also go down.
                if(i < NumFilled)
                { 
                    Bar.GetComponent<tk2dSprite>().spriteId = 
                    Bar.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebaredgeselected");
                }
                else
                {
                    Bar.GetComponent<tk2dSprite>().spriteId = 
                    Bar.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebaredge");
                }
            }
            else
            {
                if(i < NumFilled)
                { 
                    Bar.GetComponent<tk2dSprite>().spriteId = 
                    Bar.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebarmiddleselected");
                }
                else
                {
                    Bar.GetComponent<tk2dSprite>().spriteId = 
                    Bar.GetComponent<tk2dSprite>().GetSpriteIdByName("upgradebarmiddle");
                }
            }
        }        
        
    }
}
