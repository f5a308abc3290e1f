/*
 * Slides its object between a resting position recorded at Start and offsets from that position.
 * Incoming moves from rest plus BeginOffset to rest, and outgoing moves from there toward rest
 * plus FinishOffset. Arrival callbacks fire once and are then cleared, and switching SwipesState
 * to OUTGOING fires OnStartOutTransition first.
 */
using UnityEngine;

public class Swipe : MonoBehaviour 
{
    public enum SwipeState : int
    {
        INCOMING,
        OUTGOING,
    }

    protected Vector3 targetPosition;

    public Vector3 FinishOffset = Vector3.zero;
    public Vector3 BeginOffset = Vector3.zero;

    public float IncomingMoveSpeed = 10f;
    public float OutgoingMoveSpeed = 10f;
    public float AppearDisapearOffset = 0.25f;

    public delegate void Transition(Swipe s); 
    public delegate void TransitionedIn(Swipe s);
    public delegate void TransitionedOut(Swipe s);


    public TransitionedOut OnOutTransition;
    public TransitionedIn OnInTransition;
    public Transition OnStartOutTransition;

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
        targetPosition = transform.position;
        transform.position += StartOffset();
    }

    protected virtual void Update()
    {
        // Skips frames whose unscaled duration exceeds 1/15 s, so hitches don't make the object
        // jump.
        if (Time.deltaTime / Time.timeScale > (1f / 15f)) return;

        if (m_State == SwipeState.INCOMING)
        {
            if (transform.position != targetPosition)
            {
                transform.position = Interpolation.MoveTowards(transform.position, targetPosition, IncomingMoveSpeed, 0.1f);
            }
            else if (OnInTransition != null)
            {
                // Fires on the first frame the object is found at rest and is then cleared; a
                // listener must be added again for another arrival.
                OnInTransition.Invoke(this);
                OnInTransition = null;
            }

        }
        else if (m_State == SwipeState.OUTGOING)
        {
            Vector3 target = targetPosition + EndOffset();
            if (transform.position != target)
            {
                transform.position = Interpolation.MoveTowards(transform.position, target, OutgoingMoveSpeed, 0.1f);
            }
            else if (OnOutTransition != null)
            {
                OnOutTransition.Invoke(this);
                OnOutTransition = null;
            }
        }
    }

    public float ModularTransitionPeriod
    {
        get
        {
            Vector3 current = transform.position;
            Vector3 offset;
            if (m_State == SwipeState.INCOMING)
            {
                offset = StartOffset();
            }
            else
            {
                offset = EndOffset();
            }
            Vector3 target = targetPosition + offset;
            float fullDist = (targetPosition - target).magnitude;

            // Gives 1 at rest and 0 at the offset end in either state; with a 4-unit offset and
            // the object 1 unit from rest, it gives 3/4 = 0.75.
            return (current - target).magnitude / fullDist;
        }
    }

    /// <summary>
    /// Raw distance still to cover toward the current state's destination.
    /// </summary>
    public float TransitionPeriod
    {
        get
        {
            if (m_State == SwipeState.INCOMING)
            {
                return (transform.position - targetPosition).magnitude;
            }
            else
            {
                Vector3 target = targetPosition + EndOffset();
                return (transform.position - target).magnitude;
            }
        }
    }

    public bool HasGoneOut
    {
        get
        {
            return m_State == SwipeState.OUTGOING && transform.position == targetPosition + EndOffset();
        }
    }

    public bool HasTransitionedIn
    {
        get
        {
            return m_State == SwipeState.INCOMING && transform.position == targetPosition;
        }
    }

    private SwipeState m_State;

    public SwipeState SwipesState
    {
        get { return m_State; }
        set
        {
            // Fires only on a change into OUTGOING, and before the state is stored, so listeners
            // still read the previous state.
            if (m_State != SwipeState.OUTGOING && value == SwipeState.OUTGOING && OnStartOutTransition != null)
            {
                OnStartOutTransition.Invoke(this);
            }
            m_State = value;
        }
    }

    public Vector3 TargetPosition
    {
        // Changes the resting position without moving the object; the next Update heads for the
        // new target.
        set
        {
            targetPosition = value;
        }
    }
}
