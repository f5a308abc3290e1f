/*
 * Spawns three Piece debris objects at this object's position when it starts. Each is parented to
 * this object's parent, so the debris sits beside the explosion in the hierarchy.
 */
using UnityEngine;

public class BuildingExplosion : MonoBehaviour
{
    public Object sprite;

    public GameObject Piece;

	// Use this for initialization
	void Start () 
    {
        for (int i = 0; i < 3; i++)
        {
            CreateDebris();
        }
	}

    void CreateDebris()
    {
        GameObject go = Instantiate(Piece, this.transform.position, Quaternion.identity) as GameObject;

        go.transform.parent = transform.parent;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
