using UnityEngine;

public class PurchasePoints : MonoBehaviour
{
    public string PurchaseID;
	// Use this for initialization
	void Start ()
    {
	
	}
    
    // Update is called once per frame
	void Update ()
    {
	
	}
}
