/*
 * Scrolls cloud strips right at one unit per second of game time and wraps each back to
 * LeftMaxPosX once it passes RightMaxPosX. The first instance to start clones itself one renderer
 * width to the left and sets both static bounds from the pair; the clone's own Start finds
 * FirstCloudsExist set and makes no further copy.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {
	private bool IAmFirstCloud;
	
	private static bool FirstCloudsExist;

	private static float LeftMaxPosX = 0;
	private static float RightMaxPosX;

	private void Start() {
		if(!FirstCloudsExist) {
			IAmFirstCloud = true;
			FirstCloudsExist = true;
			
			GameObject firstCloud = gameObject;
			
			GameObject p = Instantiate(firstCloud) as GameObject;
			
			p.transform.parent = transform.parent;
			p.transform.position = transform.position + new Vector3(-GetComponent<MeshRenderer>().bounds.size.x, 0f, 0f);
			p.transform.localScale = transform.localScale;
			
			LeftMaxPosX = p.transform.position.x;
			RightMaxPosX = transform.position.x + GetComponent<MeshRenderer>().bounds.size.x;
		}
	}
	
	private void OnDestroy() {
		if(IAmFirstCloud) {
			// Only the instance that made the copy clears the flag, so the next cloud to start
			// builds a new pair.
			FirstCloudsExist = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if(UIStuff.Pause) return;

		Vector3 pos = transform.position;
		
		pos.x += Time.deltaTime * 1.0f;
		
		if(pos.x > RightMaxPosX) {
			pos.x = LeftMaxPosX;
		}

		transform.position = pos;
	}
}
