/*
 * Drops the object from local y = 13 onto a landing point 5 to 8 units either side of center at y
 * = -9, turning it to face along its path, and publishes its current local x in the static
 * CurrentPosX, which becomes float.MaxValue once it is destroyed.
 */
using UnityEngine;

public class Capsule : MonoBehaviour {
	public static float CurrentPosX = 0;
	
	private Vector3 TargetPosition;
	
	private void Start() {
		TargetPosition = new Vector3(Random.Range(5f, 8f), -9, 3);
		
		if(Random.Range(-1f, 1f) < 0f) {
			TargetPosition.x *= -1f;
		}
		
		Vector3 v = transform.localPosition;
		
		// The start x is jittered up to 2 units from the landing x, so the fall is slightly
		// slanted.
		v.x = TargetPosition.x + Random.Range(-2f, 2f);
		v.y = 13;
		v.z = 3;
		
		transform.localPosition = v;
	}
	
	private void Update() {
		// Dividing by timeScale cancels any slowdown, so the step stays near 160 units per real
		// second.
		transform.localPosition = Interpolation.LinearMoveTowards(transform.localPosition, TargetPosition, 160f * Time.deltaTime / Time.timeScale);
		
		CurrentPosX = transform.localPosition.x;
		
		// correct rotation
		if(TargetPosition != transform.localPosition) {
			Vector3 dir = transform.localPosition - TargetPosition;
			
			dir.Normalize();
			
			float rot = (float)System.Math.Atan2(dir.x, dir.y);
			
			transform.rotation = new Quaternion(0, 0, 1, 0);
			transform.Rotate(new Vector3(0, 0, 1), Mathf.Rad2Deg * -rot + 180f);
		}
	}
	
	private void OnDestroy() {
		CurrentPosX = float.MaxValue;
	}
}
