/*
 * Spawns one m_Meteor under the same parent at y = 20 and a random x whenever accumulated time
 * passes 0.5, stopping while UIStuff.Pause or bossmaker.StopMeteorCreation is set.
 */
using UnityEngine;

public class Meteormaker : MonoBehaviour {
	public Object m_Meteor;
	
	private float m_fTimer = 0f;
	private float m_fCapsuleTimer = 0f;
	
	private Interpolation.FastRandom m_rand = new Interpolation.FastRandom(452);
	
	public Object Capsule;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update() {
		if(UIStuff.Pause || bossmaker.StopMeteorCreation) return;
		
		float mult = 1f + GameUIControlCenter.ManualTime / 100f;
		
		// Time accrues faster as ManualTime grows: at ManualTime 100 the multiplier is 2, so a
		// meteor appears about every 0.25 seconds.
		m_fTimer += Time.deltaTime * mult;
		if(m_fTimer > 0.5f) {
			m_fTimer = 0f;
			
			float posX = 30f * ((float)m_rand.NextDouble() - 0.5f);
			
			Object p = Instantiate(m_Meteor, new Vector3(posX, 20, 0), Quaternion.identity);
			
			GameObject obj = p as GameObject;
			
			obj.transform.parent = transform.parent;
		}
		
		m_fCapsuleTimer += Time.deltaTime;
		
		if(m_fCapsuleTimer > 0.1f) {
			m_fCapsuleTimer = 0f;
		}
	}
}
