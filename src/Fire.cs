using UnityEngine;

public class Fire : MonoBehaviour {
	public GameObject Ember;
	
	public float Width = 1f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		GameObject obj = Instantiate(Ember, transform.position + new Vector3(Random.Range(-Width, Width), 0f, 0f), Quaternion.identity) as GameObject;
		
		obj.transform.parent = transform;
	}
}
