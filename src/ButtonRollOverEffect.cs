using UnityEngine;

public class ButtonRollOverEffect : MonoBehaviour
{   
    // Use this for initialization
    void Start ()
    {
       
    }
   
    // Update is called once per frame
    void Update ()
    {
        //if not playing, destroy
        if(!GetComponent<tk2dAnimatedSprite>().isPlaying())
        {
            Destroy(gameObject);
        }
    }
}
