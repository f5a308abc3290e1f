using UnityEngine;

public class BackgroundBuilding : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float mod = gameObject.GetComponent<MeshRenderer>().bounds.size.y / 2f;
		Vector3 pos = transform.position;
		pos.y = mod;
		transform.position = pos;

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
