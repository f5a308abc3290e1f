using UnityEngine;

public class Ears : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Object[] ears = FindSceneObjectsOfType(typeof(Ears));
		if(ears.Length > 1)
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
