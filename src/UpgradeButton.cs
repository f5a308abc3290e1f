/*
 * Animates an upgrade button between its place in a list and a selected spot. While Selected, it
 * moves to a fixed point, shrinks to scale 13, greys out and disables its UIButton. Otherwise it
 * returns to its starting local position, scale 20 and white, and re-enables the button.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
	public bool Selected
	{
		get
		{
			return this.selected;
		}
		set
		{
			this.selected = value;
		}
	}

	private void Start()
	{
		// Incremented here and decremented in OnDestroy, so it counts buttons that have started
		// and not yet been destroyed.
		UpgradeButton.NumUpgradeButtons++;
		this.Selected = false;
		this.InitialLocalPosition = base.transform.localPosition;
		base.GetComponent<UIButton>().ScaleMultiplier = 1.3f;
		base.GetComponent<UIButton>().ScaleChangeUpSpeed = 40f;
		base.GetComponent<UIButton>().ScaleChangeDownSpeed = 40f;
	}

	private void OnDestroy()
	{
		UpgradeButton.NumUpgradeButtons--;
	}

	private void Update()
	{
		// Frames longer than 1/15 s of real time are skipped, so the animation pauses through them
		// instead of moving.
		if (Time.deltaTime / Time.timeScale > 0.06666667f)
		{
			return;
		}
		if (this.Selected)
		{
			Vector3 position = base.transform.position;
			position.z = -130.7222f;
			base.transform.position = position;
			base.transform.position = Interpolation.MoveTowards(base.transform.position, new Vector3(-8.3f, 11.18157f, -130.7222f), 10f, 0.01f);
			base.transform.localScale = Interpolation.MoveTowards(base.transform.localScale, new Vector3(13f, 13f, 1f), 10f, 0.01f);
			base.GetComponent<tk2dSprite>().color = Interpolation.MoveTowards(base.GetComponent<tk2dSprite>().color, new Color(0.8f, 0.8f, 0.8f, 1f), 10f, 0.01f);
			base.GetComponent<UIButton>().enabled = false;
		}
		else if (base.transform.localPosition != this.InitialLocalPosition || base.GetComponent<tk2dSprite>().color != new Color(1f, 1f, 1f, 1f))
		{
			base.transform.localPosition = Interpolation.MoveTowards(base.transform.localPosition, this.InitialLocalPosition, 10f, 1f);
			base.transform.localScale = Interpolation.MoveTowards(base.transform.localScale, new Vector3(20f, 20f, 1f), 10f, 0.01f);
			base.GetComponent<tk2dSprite>().color = Interpolation.MoveTowards(base.GetComponent<tk2dSprite>().color, new Color(1f, 1f, 1f, 1f), 10f, 0.01f);
			base.GetComponent<UIButton>().ScaleMultiplier = 1.3f;
			base.GetComponent<UIButton>().enabled = true;
		}
	}

	public string Description;

	public UpgradeBit.UpgradeType UpgradeType;

	private static int NumUpgradeButtons = 0;

	private bool selected;

	private Vector3 InitialLocalPosition = Vector3.zero;
}
