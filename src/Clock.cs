/*
 * Drives the global Time.timeScale from the static SlowDownTime flag: each frame the scale moves
 * toward TimeSpeedAtSlow (0.1) while the flag is set and toward TimeSpeedAt1 (0.5) otherwise, and
 * a separate 0 to 1 timer lowers the pitch of every AudioSource under the parent toward half.
 * Other code reads the static flag and PercentageTimeSpeed, and the statics are reset when this
 * object is destroyed.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
	public static bool SlowDownTime {
		get; set;
	}

	public static float TimeSpeedScale {
		get; protected set;
	}
	
	private static float SlowDownTimer;
	
	/// <summary>
	/// Maps the current scale to 0 to 1 between the slow and normal speeds: 0.1 gives 0, 0.3 gives
	/// 0.5, 0.5 gives 1.
	/// </summary>
	public static float PercentageTimeSpeed {
		get {
			float x = TimeSpeedScale - TimeSpeedAtSlow;
			return x / (TimeSpeedAt1 - TimeSpeedAtSlow);
		}
	}
	
	private float previousSlowDownTimer = -1f;

	// Use this for initialization
	public static float TimeSpeedAt1 = 0.5f;
	private static float TimeSpeedAtSlow = 0.1f;

	void Start () {
		SlowDownTime = false;
		TimeSpeedScale = 1;

		SlowDownTimer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(SlowDownTime) {
			TimeSpeedScale = Interpolation.LinearMoveTowards(TimeSpeedScale, TimeSpeedAtSlow, 1f);
		} else {
			TimeSpeedScale = Interpolation.LinearMoveTowards(TimeSpeedScale, TimeSpeedAt1, 1f);
		}
		
		if(SlowDownTime) {
			SlowDownTimer = Interpolation.LinearMoveTowardsNoTimeScale(SlowDownTimer, 1f, Time.deltaTime * 4f);
		} else {
			SlowDownTimer = Interpolation.LinearMoveTowardsNoTimeScale(SlowDownTimer, 0f, Time.deltaTime * 4f);
		}
		
		// Pitch is only rewritten when the timer moved: 1 at timer 0, 0.75 at 0.5, 0.5 at timer 1.
		if(previousSlowDownTimer != SlowDownTimer) {
			foreach(AudioSource a in transform.parent.GetComponentsInChildren<AudioSource>()) {
				a.pitch = Interpolation.LinearInterpolate(1f, 0.5f, SlowDownTimer);
			}
			
			previousSlowDownTimer = SlowDownTimer;
		}

		Time.timeScale = TimeSpeedScale;
	}
	
	/// <summary>
	/// The statics outlive this component, so they are reset for whatever reads them next.
	/// </summary>
	private void OnDestroy() {
		TimeSpeedScale = 1;
		
		SlowDownTime = false;
	}
}
