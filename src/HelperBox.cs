/*
 * Slides a helper panel in from BeginOffset to its placed position and, once its child Exit button
 * is pressed, out toward FinishOffset. It fades every child sprite and text with the distance
 * covered, and destroys itself when it fades out or reaches the end. Every instance and subclass
 * shares a static count of live helpers, and destroying the last one clears the global
 * UIStuff.Pause.
 */
using UnityEngine;

public class HelperBox : MonoBehaviour 
{
    public enum HelperState : int
    {
        INCOMING,
        OUTGOING,
    }

    public HelperState m_State;
    public string Text = string.Empty;

    public Vector3 FinishOffset = Vector3.zero;

    public Vector3 BeginOffset = Vector3.zero;
    protected Vector3 targetPosition;

    public float IncomingMoveSpeed = 10f;
    public float OutgoingMoveSpeed = 10f;
    public float AppearDisapearOffset = 0.25f;

    /// <summary>
    /// Incremented in Start and decremented in OnDestroy; shared across every HelperBox instance.
    /// </summary>
    protected static int NumHelpers = 0;

    protected Vector3 StartOffset()
    {
        return BeginOffset;
    }

    protected Vector3 EndOffset()
    {
        return FinishOffset;
    }

    protected virtual void Start()
    {
        NumHelpers++;

        targetPosition = transform.position;
        // The placed position becomes the resting target, and the panel begins displaced from it
        // by BeginOffset.
        transform.position += StartOffset();

        UpdateColor();

        // Needs a child named Exit carrying a UIButton; pressing that button calls OnQuit.
        transform.FindChild("Exit").GetComponent<UIButton>().OnExecute += new UIButton.Execute(OnQuit);
    }

    protected virtual void UpdateColor()
    {
        float totalDist = 0;


        if (m_State == HelperState.INCOMING)
        {
            totalDist = (targetPosition - (targetPosition + StartOffset())).magnitude;
        }
        else if (m_State == HelperState.OUTGOING)
        {
            totalDist = (targetPosition - (targetPosition + EndOffset())).magnitude;
        }

        float currentDist = (targetPosition - transform.position).magnitude;
        // In either state v is 1 at the rest position and falls as the panel moves away from it;
        // for example, a 2-unit offset with the panel 0.5 from rest gives 1 - 0.5/2 = 0.75 before
        // AppearDisapearOffset widens the range.
        float v = 1f - (currentDist / totalDist);
        v = Interpolation.LinearInterpolate(-AppearDisapearOffset, 1f + AppearDisapearOffset, v);

        if (v <= 0f && m_State == HelperState.OUTGOING) KillMe();

        var sprites = transform.GetComponentsInChildren<tk2dSprite>();
        foreach (var s in sprites)
        {
            Color c = s.color;
            c.a = v;
            s.color = c;
        }

        var texts = transform.GetComponentsInChildren<TextMesh>();
        foreach(var t in texts)
        {
            var mr = t.GetComponent<MeshRenderer>();
            Color c = mr.material.color;
            c.a = v;
            mr.material.color = c;
        }
    }

    protected virtual void OnDestroy()
    {
        NumHelpers--;
        if (NumHelpers <= 0) UIStuff.Pause = false;
    }

    protected virtual void KillMe()
    {
        Destroy(this.gameObject);
    }

    protected virtual void Update()
    {
        // Skips frames whose unscaled duration exceeds 1/15 s, so a hitch doesn't make the panel
        // jump.
        if (Time.deltaTime / Time.timeScale > (1f / 15f)) return;
        UpdateColor();

        if (m_State == HelperState.INCOMING)
        {
            if (transform.position != targetPosition)
            {
                transform.position = Interpolation.MoveTowards(transform.position, targetPosition, IncomingMoveSpeed, 0.01f);
                if (transform.position == targetPosition)
                {
                    OnArrive();
                }
            }
        }
        else if (m_State == HelperState.OUTGOING)
        {
            Vector3 target = targetPosition + EndOffset();
            if (transform.position != target)
            {
                transform.position = Interpolation.MoveTowards(transform.position, target, OutgoingMoveSpeed, 0.01f);
            }
            else
            {
                KillMe();
            }
        }

        // A second refresh so the alpha matches the position just set this frame.
        UpdateColor();
    }

    protected virtual void OnArrive()
    {
    }

    protected virtual void OnQuit(GameObject sender)
    {
        // From the next Update the panel moves toward its rest plus FinishOffset and is destroyed
        // on arrival.
        m_State = HelperState.OUTGOING;
    }
}
