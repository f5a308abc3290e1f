using UnityEngine;

public class CountDownGo : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = Interpolation.LinearMoveTowards(transform.localScale, Vector3.zero, 10f);
		
		if(transform.localScale == Vector3.zero) {
			Destroy(gameObject);
		}
	}
}
