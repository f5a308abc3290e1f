/*
 * Fades a smoke sprite by 0.5 alpha and shrinks it by 5 scale units per real second. It destroys
 * the sprite once alpha reaches 0, so one starting at alpha 1 lasts 2 s.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
    
    
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        Color c = GetComponent<tk2dSprite>().color;

        c.a -= Time.deltaTime / Time.timeScale * 0.5f;

        transform.localScale -= Vector3.one * Time.deltaTime / Time.timeScale * 5;

        if (c.a <= 0)
            Destroy(this.gameObject);

        GetComponent<tk2dSprite>().color = c;
	}
}
