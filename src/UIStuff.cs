/*
 * Base for pointer-driven UI. Every instance registers in a shared list; the instance marked
 * IsFirst raycasts the mouse against the "UI" layer and samples button 0 into static fields, which
 * all instances read. Each instance turns these into Hovered, Pressed and Clicked, calls
 * PressedOnUI when a press starts on it and ReleasedOnUI when the button is released after being
 * held on it; dragging more than 10 pixels from the press point cancels the press. It can also
 * place itself by screen proportions, and offers static camera edge helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStuff : MonoBehaviour {
	
	public float PropXPos = 0;
	public float PropYPos = 0;
	public bool DoPositions = false;
	
    static bool paused = false;
    public static bool Pause
    {
        get
        {
            return paused;
        }
        set
        {
            paused = value;
        }
    }

	bool meColor = false;
	
	Color m_color;
	public Color color {
		get
		{
			return m_color;
		}
		set
		{
			// GetComponentsInChildren also returns this object, so meColor stops the call made on
			// itself from propagating again; other descendants still pass the colour on to their
			// own children.
			m_color = value;
			
			if (!meColor)
			{
				meColor = true;
				
				UIStuff[] uiStuffs = transform.GetComponentsInChildren<UIStuff>();
				
				foreach (UIStuff uiStuff in uiStuffs)
				{
					uiStuff.color = value;
				}
			}
			
			meColor = false;
			
			tk2dBaseSprite[] meshes = this.GetComponentsInChildren<tk2dBaseSprite>();
			
			foreach (tk2dBaseSprite mesh in meshes)
			{
				mesh.color = value;
			}
		}
	}
	
	public bool IntersectingLastFrame = false;
	public bool Hovered;
	public bool Pressed;
	public bool Clicked;
	
	bool MousePressInvalidated = false;
	
	bool MousePressingLastFrame = false;
	
	Collider MyCollider;

    static Collider RayCastedThisUpdate = null;

    /// <summary>
    /// Kept in registration order; OnDestroy hands IsFirst to the entry at index 1.
    /// </summary>
    static List<GameObject> m_UIList = new List<GameObject>();
    public bool IsFirst = false;

    static Camera RealCamera = null;

    static bool MouseButtonPressedThisUpdate = false;

	public virtual void Start()
	{
        if (m_UIList.Count == 0)
            IsFirst = true;
        m_UIList.Add(gameObject);
		IntersectingLastFrame = false;
		MyCollider = collider;
	}
    /// <summary>
    /// Returns the first registered pressed object, or null when none is pressed.
    /// </summary>
    public static GameObject ObjectPressed()
    {
        foreach (GameObject go in m_UIList)
        {
            UIStuff ui = go.GetComponent<UIStuff>();

            if (ui.Pressed)
                return go;
        }
        return null;
    }
    public static GameObject ObjectHovered()
    {
        foreach (GameObject go in m_UIList)
        {
            UIStuff ui = go.GetComponent<UIStuff>();

            if (ui.Hovered)
                return go;
        }
        return null;
    }
    public static GameObject ObjectClicked()
    {
        foreach (GameObject go in m_UIList)
        {
            UIStuff ui = go.GetComponent<UIStuff>();

            if (ui.Clicked)
                return go;
        }
        return null;
    }

    protected virtual void PressedOnUI() { }
    protected virtual void ReleasedOnUI() { }
	
	Vector3 fingerPosOnPressed = Vector3.zero;
	
	public virtual void Update()
	{
        if (RealCamera == null)
            RealCamera = Camera.mainCamera;

        // Only one instance casts per frame; h.collider is null when nothing on the UI layer lies
        // within 1000 units.
        if (IsFirst)
        {
            Ray r = RealCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit h = new RaycastHit();
            Physics.Raycast(r, out h, 1000, 1 << LayerMask.NameToLayer("UI"));
            RayCastedThisUpdate = h.collider;
            MouseButtonPressedThisUpdate = Input.GetMouseButton(0);
        }

        // The button was already held when this instance was not hovered, so the press began
        // elsewhere and is ignored until release; this return also skips the positioning below.
        if (MousePressingLastFrame && !Hovered)
        {
            MousePressingLastFrame = MouseButtonPressedThisUpdate;
            return;
        }
        if (MyCollider != null)
        {
            if (RayCastedThisUpdate == MyCollider && MouseButtonPressedThisUpdate && !MousePressInvalidated)
            {
                // A new press on this collider: remember the pointer position and notify the
                // subclass.
                if (!Hovered)
                {
                    fingerPosOnPressed = Input.mousePosition;
                    PressedOnUI();
                }
                else
                {
                    Vector3 diff = fingerPosOnPressed - Input.mousePosition;

                    // Example: moving 12 pixels from the press point cancels the press; it stays
                    // cancelled until the button is released.
                    if (diff.magnitude > 10)
                        MousePressInvalidated = true;
                }
                if (!MousePressInvalidated)
                {
                    Hovered = true;
                    if (MouseButtonPressedThisUpdate)
                        Clicked = true;
                    else
                        Clicked = false;

                    if (MouseButtonPressedThisUpdate)
                        Pressed = true;
                    else
                        Pressed = false;
                }
                else
                {
                    Hovered = false;
                    Pressed = false;
                }
            }
            else
            {
                if (!MousePressInvalidated)
                {
                    // Button up now, and last frame it was held on this collider, so this counts
                    // as a release here.
                    if (!MouseButtonPressedThisUpdate && IntersectingLastFrame)
                        ReleasedOnUI();
                    Clicked = Hovered = Pressed = false;
                }
            }
            if (!MouseButtonPressedThisUpdate)
                MousePressInvalidated = false;
            // What the next frame checks to detect a release on this collider.
            IntersectingLastFrame = RayCastedThisUpdate == MyCollider && MouseButtonPressedThisUpdate;
        }
        MousePressingLastFrame = MouseButtonPressedThisUpdate;

		if (!DoPositions)
				return;
		// Example: PropXPos 0.5 on a 1024 pixel wide screen gives 512 pixels.
		float xPixelPositon = PropXPos * Camera.GetScreenWidth();
		float yPixelPositon = PropYPos * Camera.GetScreenHeight();
		
		// Only x and y come from the camera; the object's own z is kept.
		Vector3 worldPos = RealCamera.ScreenToWorldPoint(new Vector3(xPixelPositon, yPixelPositon, 0));
		
		gameObject.transform.position = new Vector3(worldPos.x, worldPos.y, gameObject.transform.position.z);
	}
	
	public static float Height(MonoBehaviour o)
	{
		return o.GetComponent<MeshRenderer>().bounds.size.y;
	}
	public static float Width(MonoBehaviour o)
	{
        return o.GetComponent<MeshRenderer>().bounds.size.x;
	}
	public static float CamLeft
	{
		get
		{
            SetCamera();

            if (RealCamera == null)
                return 0;
            
            return RealCamera.ScreenToWorldPoint(Vector3.zero).x;
		}
	}
    /// <summary>
    /// Prefers Camera.mainCamera and switches to it whenever it changes and is not null.
    /// </summary>
    static void SetCamera()
    {
        if (Camera.mainCamera == null && RealCamera == null)
            return;

        if (RealCamera == null || (RealCamera != Camera.mainCamera && Camera.mainCamera != null))
            RealCamera = Camera.mainCamera;
    }
	public static float CamRight
	{
		get
		{
            SetCamera();

            if (RealCamera == null)
                return 0;
            
            return RealCamera.ScreenToWorldPoint(new Vector3(RealCamera.pixelWidth, 0, 0)).x;
		}
	}
	public static float CamTop
	{
		get
		{
            SetCamera();


            if (RealCamera == null)
                return 0;

            // Returns a pixel height, not a world coordinate.
            return RealCamera.pixelHeight;
		}
	}
	public static float CamBottom
	{
		get
		{
			return 0;
		}
	}
	
	public static void SetCamera(Camera cam)
	{
		RealCamera = cam;
	}

    /// <summary>
    /// Hands the shared raycast duty to the next registered entry before leaving the list.
    /// </summary>
    void OnDestroy()
    {
        if (IsFirst && m_UIList.Count > 1)
        {
            m_UIList[1].GetComponent<UIStuff>().IsFirst = true;
        }
        m_UIList.Remove(gameObject);
    }
}
