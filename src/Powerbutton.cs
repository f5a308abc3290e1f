/*
 * Drives one power button placed on a screen edge. It pins itself to the left or right edge,
 * mirrors its art for right alignment, fires or cancels its power on press, and each frame redraws
 * the cooldown ring and shot count from StaticGameVariables. The recharge values there are shared
 * state: pressing writes them, and Update reads them back as the ring's sweep.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Powerbutton : UIButton
{
	/// <summary>
	/// Under a right-aligned parent with negative x scale, the quarter circle and count also get
	/// negative x, so the two flips cancel and they read unmirrored. Left alignment keeps them
	/// positive.
	/// </summary>
	private void FlipChildren()
	{
		Vector3 localScale = this.QuarterCircle.transform.localScale;
		if ((this.m_alignment == Powerbutton.Alignment.RIGHT && localScale.x > 0f) || (this.m_alignment == Powerbutton.Alignment.LEFT && localScale.x < 0f))
		{
			localScale.x *= -1f;
			this.QuarterCircle.transform.localScale = localScale;
		}
		localScale = this.Count.transform.localScale;
		if ((this.m_alignment == Powerbutton.Alignment.RIGHT && localScale.x > 0f) || (this.m_alignment == Powerbutton.Alignment.LEFT && localScale.x < 0f))
		{
			localScale.x *= -1f;
			this.Count.transform.localScale = localScale;
		}
	}

	public override void Start()
	{
		base.Start();
		this.Tapper.gameObject.SetActiveRecursively(false);
		this.Count = base.transform.FindChild("Count");
		this.PowerIcon = base.transform.FindChild("PowerIcon");
		this.QuarterCircle = base.transform.FindChild("QuarterCircle");
		// The ring starts at alpha 0, so it stays hidden until a recharge begins.
		this.CoolDown = base.transform.FindChild("QuarterCircle").GetComponent<CircleEffect>();
		this.CoolDown.gameObject.SetActiveRecursively(true);
		this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, 0f);
		this.CoolDown.BackgroundColor = new Color(this.BGColor.r, this.BGColor.g, this.BGColor.b, this.BGColor.a);
		// Measured before the flip below; the bounds size is positive either way.
		this.m_width = base.transform.GetComponent<MeshRenderer>().bounds.size.x;
		if (this.m_alignment == Powerbutton.Alignment.RIGHT)
		{
			Vector3 localScale = base.transform.localScale;
			if (localScale.x > 0f)
			{
				localScale.x *= -1f;
			}
			base.transform.localScale = localScale;
		}
		else
		{
			Vector3 localScale = base.transform.localScale;
			if (localScale.x < 0f)
			{
				localScale.x *= -1f;
			}
			base.transform.localScale = localScale;
		}
		// SetPowerIcon shows NumShots as set in the inspector, and SetNumShots then overwrites it
		// with the live count.
		this.SetPowerIcon();
		this.SetNumShots();
		this.FlipChildren();
		Vector3 position = base.transform.position;
		if (this.m_alignment == Powerbutton.Alignment.LEFT)
		{
			// With left alignment, the centre sits half the button's width right of the screen's
			// left edge in world x, so its left edge lines up with the screen. Right alignment
			// mirrors this from the screen width.
			float x = this.MainCam.ScreenToWorldPoint(Vector3.zero).x;
			position.x = x + this.m_width / 2f;
		}
		else
		{
			float x = this.MainCam.ScreenToWorldPoint(new Vector3(Camera.GetScreenWidth(), 0f, 0f)).x;
			position.x = x - this.m_width / 2f;
		}
		base.transform.position = position;
		// Each saved upgrade level is divided by a float, so the weights are fractional: laser
		// level 2 gives 1 - 0.4 = 0.6. Laser and bullet time invert the weight; rocket swarm does
		// not.
		StaticGameVariables.LaserCoolDown = Interpolation.LinearInterpolate(0.3f, 1.5f, 1f - PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(UpgradeBit.UpgradeType.LASER)) / 5f);
		StaticGameVariables.RocketCoolDown = Interpolation.LinearInterpolate(0.3f, 1.5f, PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(UpgradeBit.UpgradeType.ROCKET_SWARM)) / 4f);
		StaticGameVariables.BulletTimeCoolDown = Interpolation.LinearInterpolate(0.2f, 0.5f, 1f - PlayerPrefs.GetInt(UpgradeBit.UpgradeToSave(UpgradeBit.UpgradeType.TIME_SLOW_DOWN)) / 4f);
	}

	private void Executed()
	{
		// The helper box is shown at most once across sessions. The LazerHelper flag reads 0 when
		// unset and is written as 1 before the box is shown. This happens on this button's first
		// tap, whatever its power type.
		if (this.FirstTap)
		{
			if (this.Helper != null && PlayerPrefs.GetInt("LazerHelper") == 0)
			{
				PlayerPrefs.SetInt("LazerHelper", 1);
				this.Helper.SetActiveRecursively(true);
				PlayerLook.m_LaserTutorial = this.Helper.GetComponent<TutorialBox>();
			}
			this.FirstTap = false;
		}
		switch (this.m_powerType)
		{
		case Powerbutton.PowerType.LASER:
			// A tap while recharging zeroes the value and returns, so laser and clock act as
			// toggles. A fresh shot needs a count above 0 and sets the value to 1.
			if (StaticGameVariables.LaserRechargeTime != 0f)
			{
				StaticGameVariables.LaserRechargeTime = 0f;
				return;
			}
			if (StaticGameVariables.LaserShots > 0)
			{
				StaticGameVariables.LaserRechargeTime = 1f;
				return;
			}
			break;
		case Powerbutton.PowerType.SCATTER_ROCKET:
			// The scatter rocket has no cancel path. It fires only with shots left and no recharge
			// pending.
			if (StaticGameVariables.TripleRocketShots > 0 && StaticGameVariables.TripleRocketRechargeTime <= 0f)
			{
				StaticGameVariables.TripleRocketRechargeTime = 1f;
				Game.TripleRocketClicked();
				return;
			}
			break;
		case Powerbutton.PowerType.CLOCK:
			if (StaticGameVariables.BulletTimeRechargeTime != 0f)
			{
				StaticGameVariables.BulletTimeRechargeTime = 0f;
				return;
			}
			if (StaticGameVariables.BulletTimeShots > 0)
			{
				StaticGameVariables.BulletTimeRechargeTime = 1f;
				return;
			}
			break;
		default:
			return;
		}
	}

	private void SetPowers()
	{
	}

	private void SetPowerIcon()
	{
		this.SetPowers();
		switch (this.m_powerType)
		{
		case Powerbutton.PowerType.LASER:
			this.PowerIcon.GetComponent<tk2dSprite>().SpriteName = "powerlaser";
			break;
		case Powerbutton.PowerType.SCATTER_ROCKET:
			this.PowerIcon.GetComponent<tk2dSprite>().SpriteName = "powertriplerocket";
			break;
		case Powerbutton.PowerType.CLOCK:
			this.PowerIcon.GetComponent<tk2dSprite>().SpriteName = "powerbullettime";
			break;
		}
		this.Count.GetComponent<Numbers>().DisplayNumber = this.NumShots.ToString();
	}

	private void SetNumShots()
	{
		switch (this.m_powerType)
		{
		case Powerbutton.PowerType.LASER:
			this.NumShots = StaticGameVariables.LaserShots;
			break;
		case Powerbutton.PowerType.SCATTER_ROCKET:
			this.NumShots = StaticGameVariables.TripleRocketShots;
			break;
		case Powerbutton.PowerType.CLOCK:
			this.NumShots = StaticGameVariables.BulletTimeShots;
			break;
		}
		if (this.CountNumbers == null)
		{
			this.CountNumbers = this.Count.GetComponent<Numbers>();
		}
		this.CountNumbers.DisplayNumber = this.NumShots.ToString();
	}

	protected override void PressedOnUI()
	{
		this.Executed();
		base.transform.FindChild("PowerFG").GetComponent<tk2dSprite>().color = Color.green;
	}

	protected override void ReleasedOnUI()
	{
		base.transform.FindChild("PowerFG").GetComponent<tk2dSprite>().color = Color.white;
		base.ReleasedOnUI();
	}

	public override void Update()
	{
		// The inherited update is skipped while UIStuff.Pause is set, unless
		// PowerButtonHelperBox.InTutorial is true.
		if (!UIStuff.Pause || PowerButtonHelperBox.InTutorial)
		{
			base.Update();
		}
		if (Application.isPlaying)
		{
			if (PowerButtonHelperBox.DisplayTapper)
			{
				this.m_tapperTimer += Time.deltaTime * 5f;
				if (!this.Tapper.gameObject.active)
				{
					this.Tapper.gameObject.SetActiveRecursively(true);
				}
				// The sine weight stays between 0 and 1. At 5 radians per second it repeats about
				// every 1.26 seconds.
				this.Tapper.transform.localScale = Interpolation.LinearInterpolate(Vector3.one * 0.4f, Vector3.one * 0.5f, (Mathf.Sin(this.m_tapperTimer) + 1f) / 2f);
			}
			else if (this.Tapper.gameObject.active)
			{
				this.Tapper.gameObject.SetActiveRecursively(false);
			}
		}
		switch (this.m_powerType)
		{
		case Powerbutton.PowerType.LASER:
			// Recharge 1 gives radius 0 and recharge 0.25 gives 270 degrees, so the ring
			// approaches a full circle as the value goes from 1 toward 0.
			this.CoolDown.Radius = 360f - StaticGameVariables.LaserRechargeTime * 360f;
			// At or below 0, the ring's alpha is cut to 0 at once; otherwise alpha is stepped
			// toward 1 each frame.
			if (StaticGameVariables.LaserRechargeTime <= 0f)
			{
				this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, 0f);
			}
			else
			{
				float a = Interpolation.LinearMoveTowards(this.CoolDown.Color.a, 1f, 10f);
				this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, a);
			}
			break;
		case Powerbutton.PowerType.SCATTER_ROCKET:
			this.CoolDown.Radius = 360f - StaticGameVariables.TripleRocketRechargeTime * 360f;
			if (StaticGameVariables.TripleRocketRechargeTime <= 0f)
			{
				this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, 0f);
			}
			else
			{
				float a = Interpolation.LinearMoveTowards(this.CoolDown.Color.a, 1f, 10f);
				this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, a);
			}
			break;
		case Powerbutton.PowerType.CLOCK:
			this.CoolDown.Radius = 360f - StaticGameVariables.BulletTimeRechargeTime * 360f;
			if (StaticGameVariables.BulletTimeRechargeTime <= 0f)
			{
				this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, 0f);
			}
			else
			{
				float a = Interpolation.LinearMoveTowards(this.CoolDown.Color.a, 1f, 10f);
				this.CoolDown.Color = new Color(this.CircleColor.r, this.CircleColor.g, this.CircleColor.b, a);
			}
			break;
		}
		// Called every frame, so the displayed count follows StaticGameVariables.
		this.SetNumShots();
	}

	public Powerbutton.Alignment m_alignment;

	public int NumShots = 1;

	public Camera MainCam;

	public GameObject Helper;

	public tk2dSprite Tapper;

	private CircleEffect CoolDown;

	public static int NumRockets = 0;

	private bool FirstTap = true;

	public Powerbutton.PowerType m_powerType;

	private Color CircleColor = new Color(0f, 0f, 1f, 1f);

	private Color BGColor = new Color(0f, 0.03529412f, 0.12156863f, 1f);

	private float m_tapperTimer;

	private Numbers CountNumbers;

	private float m_width;

	private Transform QuarterCircle;

	private Transform PowerIcon;

	private Transform Count;

	public enum Alignment
	{
		LEFT,
		RIGHT
	}

	public enum PowerType
	{
		LASER,
		SCATTER_ROCKET,
		CLOCK
	}
}
