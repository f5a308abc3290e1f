/*
 * Plays a one-shot tick animation once Play is set. The tick fades in and pulses, its clip plays
 * once, and after a hold Play reads false again.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour
{
	private void Start()
	{
		this.Tick = base.transform.FindChild("Tick").GetComponent<tk2dSprite>();
	}

	private void Update()
	{
		if (!this.Play)
		{
			return;
		}
		// Dividing by timeScale keeps the pace in real time. At 1.5 per second the timer reaches
		// its 0.5 cap after a third of a second.
		this.m_fTimer += Time.deltaTime / Time.timeScale * 1.5f;
		if (this.m_fTimer >= 0.5f)
		{
			if (!this.SoundPlayed)
			{
				base.audio.PlayOneShot(base.audio.clip);
				this.SoundPlayed = true;
			}
			this.m_fTimer = 0.5f;
			this.m_fFinalTimer -= Time.deltaTime / Time.timeScale;
			if (this.m_fFinalTimer < 0f)
			{
				this.m_fFinalTimer = 0f;
			}
		}
		this.Tick.color = Color.white * (this.m_fTimer * 2f);
		float scale = Mathf.Sin(this.m_fTimer * 2f * Mathf.PI) + 1f;
		this.Tick.transform.localScale = Vector3.one * scale;
	}

	public bool Play
	{
		get
		{
			// Play always reads false while m_play is false. With m_play set, it stays true until
			// the timer sits at 0.5 and m_fFinalTimer has reached 0.
			if (this.m_play && this.m_fFinalTimer != 0f)
			{
				return true;
			}
			if (this.m_play && this.m_fTimer == 0.5f)
			{
				return false;
			}
			if (this.m_fTimer == 0.5f)
			{
				return false;
			}
			if (!this.m_play && this.m_fTimer != 0.5f)
			{
				return false;
			}
			return true;
		}
		set
		{
			this.m_play = value;
		}
	}

	public float m_fFinalTimer = 0.3f;

	private bool SoundPlayed;

	private bool m_play;

	private float m_fTimer;

	private tk2dSprite Tick;
}
