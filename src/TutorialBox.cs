/*
 * Shows a modal tutorial box that pauses the game, sizes its background around the description
 * text each frame, and fades every child sprite and text with the SwipeScale period. Tapping Exit
 * sets the Swipe to outgoing. The box destroys itself on the Swipe's out transition and unpauses
 * the game only if it was the one that paused it.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class TutorialBox : MonoBehaviour
{
	private void Start()
	{
		// Records whether this box set the pause, so closing it does not clear a pause that was
		// already on.
		if (!UIStuff.Pause)
		{
			this.m_bIPausedTheGame = true;
		}
		UIStuff.Pause = true;
		this.Text = this.transform.FindChild("Description").GetComponent<TextMesh>();
		this.BG = this.transform.FindChild("BG").GetComponent<tk2dSprite>();
		this.Exit = this.transform.FindChild("Exit").GetComponent<UIButton>();
		this.Exit.OnExecute += this.OnExit;
		base.GetComponent<Swipe>().OnOutTransition += this.Done;
		if (Application.isPlaying)
		{
			// In play, every child starts fully transparent; Update then sets alpha from
			// SwipeScale.Period.
			foreach (tk2dSprite sprite in base.GetComponentsInChildren<tk2dSprite>())
			{
				sprite.color = new Color(1f, 1f, 1f, 0f);
			}
			foreach (TextMesh textMesh in base.GetComponentsInChildren<TextMesh>())
			{
				textMesh.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0f);
			}
		}
	}

	private void Done(Swipe s)
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void OnExit(GameObject obj)
	{
		base.GetComponent<Swipe>().SwipesState = Swipe.SwipeState.OUTGOING;
	}

	private void OnDestroy()
	{
		if (this.m_bIPausedTheGame)
		{
			UIStuff.Pause = false;
		}
	}

	private void SetHeightWidthStuff()
	{
		// The padding grows with the box's own scale: at scale 8 it adds 0.8 in width and 1.3 in
		// height.
		float width = this.Text.GetComponent<Renderer>().bounds.size.x + 0.8f * base.transform.localScale.x / 8f;
		float height = this.Text.GetComponent<Renderer>().bounds.size.y + 1.3f * base.transform.localScale.y / 8f;
		// Empty text gives a tiny nonzero size instead of zero. Zero scales or measurements below
		// are replaced with 1, so the divisions that follow do not divide by zero.
		if (this.Text.GetComponent<Renderer>().bounds.size.x == 0f)
		{
			width = 1E-07f;
		}
		if (this.Text.GetComponent<Renderer>().bounds.size.y == 0f)
		{
			height = 1E-07f;
		}
		Vector3 localScale = base.transform.localScale;
		if (localScale.x == 0f)
		{
			localScale.x = 1f;
		}
		if (localScale.y == 0f)
		{
			localScale.y = 1f;
		}
		Vector3 unitScale = Vector3.one;
		unitScale.x /= localScale.x;
		unitScale.y /= localScale.y;
		// BG is reset to cancel the parent scale, measured, and then scaled so its world size
		// equals the padded text size.
		this.BG.transform.localScale = unitScale;
		float x = this.BG.GetComponent<MeshRenderer>().bounds.size.x;
		float y = this.BG.GetComponent<MeshRenderer>().bounds.size.y;
		if (x == 0f)
		{
			x = 1f;
		}
		if (y == 0f)
		{
			y = 1f;
		}
		float xScale = width / x;
		xScale /= localScale.x;
		float yScale = height / y;
		yScale /= localScale.y;
		Vector3 bgScale = this.BG.transform.localScale;
		bgScale.x = xScale;
		bgScale.y = yScale;
		this.BG.transform.localScale = bgScale;
		// Exit is repositioned only when the box moves or rescales. The float.MaxValue starting
		// values force this on the first call.
		if (this.previousScale != base.transform.localScale || this.previousPosition != base.transform.position)
		{
			this.previousPosition = base.transform.position;
			this.previousScale = base.transform.localScale;
			Vector3 max = this.BG.GetComponent<MeshRenderer>().bounds.max;
			max.y = this.BG.GetComponent<MeshRenderer>().bounds.min.y - this.Exit.GetComponent<MeshRenderer>().bounds.size.y / 2f;
			max.z -= 0.01f;
			this.Exit.transform.position = max;
			if (!this.ShowCross)
			{
				this.Exit.gameObject.active = false;
			}
			else
			{
				float scaleX = base.transform.localScale.x;
				if (scaleX != 0f)
				{
					this.Exit.gameObject.active = true;
					Vector3 localPosition = this.Exit.transform.localPosition;
					// With ShowCross, Exit goes toward the upper right at 95% of half the
					// background's size in local units, and in front at z -5.
					localPosition.x = this.BG.GetComponent<MeshRenderer>().bounds.size.x / scaleX / 2f * 0.95f;
					localPosition.y = this.BG.GetComponent<MeshRenderer>().bounds.size.y / 2f / scaleX * 0.95f;
					localPosition.z = -5f;
					this.Exit.transform.localPosition = localPosition;
				}
				else
				{
					this.Exit.gameObject.active = false;
				}
			}
		}
	}

	private void Update()
	{
		this.Text.text = this.TextContents;
		this.SetHeightWidthStuff();
		if (Application.isPlaying)
		{
			float period = base.GetComponent<SwipeScale>().Period;
			foreach (tk2dSprite sprite in base.GetComponentsInChildren<tk2dSprite>())
			{
				sprite.color = new Color(1f, 1f, 1f, period);
			}
			foreach (TextMesh textMesh in base.GetComponentsInChildren<TextMesh>())
			{
				textMesh.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, period);
			}
		}
	}

	public string TextContents;

	public bool ShowCross = true;

	private TextMesh Text;

	private tk2dSprite BG;

	private UIButton Exit;

	private bool m_bIPausedTheGame;

	private Vector3 previousScale = Vector3.one * float.MaxValue;

	private Vector3 previousPosition = Vector3.one * float.MaxValue;
}
