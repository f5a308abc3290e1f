using UnityEngine;

public class MeteorExplosion : MonoBehaviour {
	public AudioClip[] m_Sounds;
	// Use this for initialization
	void Start () {
        audio.PlayOneShot(m_Sounds[Random.Range(0, m_Sounds.Length)]);
	}
	
	// Update is called once per frame
	void Update () {
        Destroy(gameObject);
	}
}
