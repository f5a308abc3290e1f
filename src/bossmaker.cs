/*
 * Holds an array of boss prefabs and a static StopMeteorCreation flag that only this class or a
 * subclass can set. AnythingExists reports whether any UFO or MeteorScript is found under this
 * object's parent, so the object must have a parent.
 */
using UnityEngine;

public class bossmaker : MonoBehaviour
{
    public static bool StopMeteorCreation { get; protected set; }

    public GameObject[] Bosses;

    private bool AnythingExists
    {
        get
        {
            GameObject m_Root = transform.parent.gameObject;

            return
                    m_Root.GetComponentsInChildren<UFO>().Length > 0 ||
                    m_Root.GetComponentsInChildren<MeteorScript>().Length > 0;

        }
    }
	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {

	}

}
