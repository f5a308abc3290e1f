/*
 * Button built on UIStuff input state. While Pressed, its scale moves toward InitialScale times
 * ScaleMultiplier at ScaleChangeUpSpeed; otherwise back to InitialScale at ScaleChangeDownSpeed, z
 * always 1. A release on the button calls OnExecute with this game object.
 */
using UnityEngine;

public class UIButton : UIStuff {
	public GameObject Shiner;
	private GameObject m_shine;
    public delegate void Execute(GameObject o);
    /// <summary>
    /// Assigned from outside; when null a release does nothing more.
    /// </summary>
    public Execute OnExecute;
	
	protected Vector3 InitialScale;
	public float ScaleMultiplier = 1;
	public float ScaleChangeUpSpeed = 6;
	public float ScaleChangeDownSpeed = 12;
	
	public override void Start ()
	{
		base.Start();
		
		// Read by subclasses as the rest scale.
		InitialScale = gameObject.transform.localScale;
	}
    protected override void PressedOnUI()
    {
    }
    protected override void ReleasedOnUI()
    {
        base.ReleasedOnUI();
        if (OnExecute != null)
            OnExecute(gameObject);
    }
	
	public override void Update ()
	{
        // Input and scaling run only in play mode.
        if (Application.isPlaying)
        {
            base.Update();
            if (Pressed)
            {
                // Example: initial (2, 2, 1) with multiplier 1.2 gives a target of (2.4, 2.4, 1).
                Vector3 SC = new Vector3(InitialScale.x, InitialScale.y, 0) * ScaleMultiplier + new Vector3(0, 0, 1);
                if (gameObject.transform.localScale != SC)
                    gameObject.transform.localScale = (Interpolation.LinearMoveTowards(gameObject.transform.localScale, SC, ScaleChangeUpSpeed));
            }
            else
            {
                Vector3 SC = new Vector3(InitialScale.x, InitialScale.y, 0) + new Vector3(0, 0, 1);
                if (gameObject.transform.localScale != SC)
                    gameObject.transform.localScale = (Interpolation.LinearMoveTowards(gameObject.transform.localScale, SC, ScaleChangeDownSpeed));
            }
        }
	}
}
