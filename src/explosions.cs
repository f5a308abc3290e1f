/*
 * Renames each effect object after its spawn frame, then destroys it five seconds after its first
 * Update.
 */
using System;
using UnityEngine;
[Serializable]
public class Explosion : MonoBehaviour {
	private String FxName;
	public Explosion() {
	}

	public virtual void Awake() {
		// Two effects spawned at frame 120 both become FxExplo120.
		this.name = "FxExplo" + Time.frameCount;
		this.FxName = this.name;
	}

	public virtual void Update() {
		// Repeated each frame; the first request sets the removal time.
		UnityEngine.Object.Destroy(this.gameObject, 5);
	}
	public virtual void Main() {
	}
}
[Serializable]
public class Explosion2 : MonoBehaviour {
	private String FxName;
	public Explosion2() {
	}

	public virtual void Awake() {
		this.name = "FxExplo" + Time.frameCount;
		this.FxName = this.name;
	}

	public virtual void Update() {
		UnityEngine.Object.Destroy(this.gameObject, 5);
	}
	public virtual void Main() {
	}
}
