/*
 * Shows a task banner that slides in from the left edge, ticks its check box, then slides out and
 * destroys itself. Live banners share a static row list: each takes the lowest free row at Start
 * and frees it on destroy, and its row index sets how far below the screen top it sits. Layout is
 * recomputed every frame from the description's width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TaskSuccess : MonoBehaviour
{
	private void Start()
	{
		this.SetParts();
		this.SetDimensions();
		this.MyCount = 0;
		bool foundFreeRow = false;
		// Claims the first free row. If none is free, a new row is appended and its index is used.
		for (int i = 0; i < TaskSuccess.Rows.Count; i++)
		{
			if (!TaskSuccess.Rows[i].Used)
			{
				foundFreeRow = true;
				this.MyCount = i;
				TaskSuccess.Rows[i].Used = true;
				break;
			}
		}
		if (!foundFreeRow)
		{
			TaskSuccess.RowUsed row = new TaskSuccess.RowUsed();
			row.Used = true;
			TaskSuccess.Rows.Add(row);
			this.MyCount = TaskSuccess.Rows.Count - 1;
		}
		if (this.MyCount > TaskSuccess.LargestLivingCoung)
		{
			TaskSuccess.LargestLivingCoung = this.MyCount;
		}
		this.IAdEnabled = PlayerPrefs.GetInt(StaticGameVariables.IAdSave) == 0;
	}

	private void OnDestroy()
	{
		TaskSuccess.Rows[this.MyCount].Used = false;
		// Only the last row is removed. A freed row in the middle stays as an unused entry for the
		// next banner to reuse.
		if (this.MyCount == TaskSuccess.Rows.Count - 1)
		{
			TaskSuccess.Rows.RemoveAt(this.MyCount);
		}
		TaskSuccess.SuccessBoxCount--;
	}

	private void SetParts()
	{
		if (this.ScaleBG == null)
		{
			Vector3 position = base.transform.position;
			// Runs once, while ScaleBG is still unset. The banner is placed 3 units past the main
			// camera's z, and the check box gets a 1 second hold after ticking.
			position.z = UnityEngine.Camera.main.transform.position.z + 3f;
			base.transform.position = position;
			this.ScaleBG = base.transform.FindChild("ScaleBG").GetComponent<tk2dSprite>();
			this.RightBG = base.transform.FindChild("RightBG").GetComponent<tk2dSprite>();
			this.Text = base.transform.FindChild("Task").GetComponent<TextMesh>();
			this.Box = base.transform.FindChild("CheckBox").GetComponent<CheckBox>();
			this.Box.m_fFinalTimer = 1f;
		}
	}

	private void SetDimensions()
	{
		this.Text.text = ".             " + this.TaskDescription;
		this.Width = this.Text.GetComponent<Renderer>().bounds.size.x + 0.6f;
		Vector3 localScale = base.transform.localScale;
		Vector3 unitScale = Vector3.one;
		// ScaleBG is first set to cancel the parent's x scale, so its measured width is its native
		// width. With native width 1, Width 5 and parent scale 2, xScale becomes 5 / 2 = 2.5, and
		// the world width comes out at 5.
		unitScale.x /= localScale.x;
		this.ScaleBG.transform.localScale = unitScale;
		float bgWidth = this.ScaleBG.GetComponent<MeshRenderer>().bounds.size.x;
		float xScale = this.Width / bgWidth;
		xScale /= base.transform.localScale.x;
		Vector3 bgScale = this.ScaleBG.transform.localScale;
		bgScale.x = xScale;
		this.ScaleBG.transform.localScale = bgScale;
		float bgRight = this.ScaleBG.GetComponent<MeshRenderer>().bounds.max.x;
		this.RightBG.transform.position = new Vector3(bgRight + this.RightBG.GetComponent<MeshRenderer>().bounds.size.x / 2f - 0.03f, this.RightBG.transform.position.y, this.RightBG.transform.position.z);
		Vector3 position = base.transform.position;
		position.x -= this.ScaleBG.GetComponent<MeshRenderer>().bounds.size.x / 2f + 0.15f;
		position.z -= 0.01f;
		this.Text.transform.position = position;
		this.Box.transform.position = this.RightBG.transform.position - new Vector3(this.RightBG.GetComponent<Renderer>().bounds.size.x / 2f + 0.1f, 0f, 0.01f);
	}

	private void SetPosition()
	{
		// The y for row n is the screen top minus n + 1 banner heights.
		float y = UnityEngine.Camera.main.ScreenToWorldPoint(Vector3.one * UnityEngine.Camera.GetScreenHeight()).y - this.ScaleBG.GetComponent<Renderer>().bounds.size.y * this.MyCount - this.ScaleBG.GetComponent<Renderer>().bounds.size.y;
		float x = UnityEngine.Camera.main.ScreenToWorldPoint(Vector3.zero).x;
		// At m_fTimer 0, the left edge sits on the screen's left edge. At 1, the banner shifts a
		// full width plus 1 further left, so its right edge is 1 unit off screen.
		base.transform.position = new Vector3(x + this.ScaleBG.GetComponent<MeshRenderer>().bounds.size.x / 2f - this.m_fTimer * this.ScaleBG.GetComponent<MeshRenderer>().bounds.size.x - 1f, y, base.transform.position.z);
		if (this.IAdEnabled)
		{
			Vector3 v = UnityEngine.Camera.mainCamera.WorldToScreenPoint(base.transform.position);
			v.y -= 40f;
			base.transform.position = UnityEngine.Camera.mainCamera.ScreenToWorldPoint(v);
		}
	}

	private void Update()
	{
		if (this.FadeIn)
		{
			this.m_fTimer = Interpolation.MoveTowards(this.m_fTimer, 0f, 6f, 0.001f);
		}
		else
		{
			this.m_fTimer = Interpolation.MoveTowards(this.m_fTimer, 1f, 6f, 0.001f);
			if (this.m_fTimer == 1f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		if (this.m_fTimer == 0f && this.FadeIn)
		{
			// Once slid fully in, it waits 0.5 s of real time, then sets Play each frame until the
			// check box reports false, which starts the slide out.
			this.m_fTimerBeforeCheckBox -= Time.deltaTime / Time.timeScale;
			if (this.m_fTimerBeforeCheckBox < 0f)
			{
				this.Box.Play = true;
				if (!this.Box.Play)
				{
					this.FadeIn = false;
				}
			}
		}
		this.SetDimensions();
		this.SetPosition();
	}

	public string TaskDescription;

	private tk2dSprite RightBG;

	private tk2dSprite ScaleBG;

	private TextMesh Text;

	private CheckBox Box;

	private int MyCount;

	private static List<TaskSuccess.RowUsed> Rows = new List<TaskSuccess.RowUsed>();

	private static int SuccessBoxCount = 0;

	private static int LargestLivingCoung = 0;

	public float Width = 100f;

	private bool IAdEnabled = true;

	private bool FadeIn = true;

	private float m_fTimerBeforeCheckBox = 0.5f;

	private float m_fTimer = 1f;

	private class RowUsed
	{
		public bool Used;
	}
}
