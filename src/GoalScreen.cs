/*
 * Mission-brief panel that shows one row for each active goal slot and keeps three rows present.
 * Start reads the slots from PlayerPrefs and creates rows named goal1, goal2 and goal3 at fixed
 * heights. Update looks those names up every frame; when one is gone, it picks a replacement goal
 * and spawns a row that scrolls in. The Exit button is hidden while any slot goal is completed.
 * Pressing it starts the outgoing state and can load ResultScreen.
 */
using UnityEngine;

public class GoalScreen : HelperBox
{
    public GameObject GoalInst;


    /// <summary>
    /// OnDestroy invokes this with the panel, if a handler is set.
    /// </summary>
    public delegate void OnGoalBoxDestroyed(GoalScreen box);
    public OnGoalBoxDestroyed GoalBoxDestroyed;
    public bool LoadResultOnExit = true;

    /// <summary>
    /// Shared by all instances. It is set true on arrival when the end screen is loaded and reset
    /// on destroy.
    /// </summary>
    public static bool AllowGoalInstDisappear = false;
    protected override void OnArrive()
    {
        base.OnArrive();
        if (GameUIControlCenter.EndScreenLoaded)
        {
            AllowGoalInstDisappear = true;
        }
    }
    /// <summary>
    /// Starts leaving and, unless LoadResultOnExit is false, adds ResultScreen to the loaded
    /// scenes.
    /// </summary>
    void OnExit(GameObject sender)
    {
        m_State = HelperState.OUTGOING;
        if(LoadResultOnExit) Application.LoadLevelAdditive("ResultScreen");
    }
    protected override void Start()
    {
        // show ad on gameover
          JabSingleton<JabberAdManager>.Instance.ShowGameLose();
        #region Set goal
        if (!GoalManager.GoalCompleted(GoalManager.GoalA) && !GoalManager.GoalCompleted(GoalManager.GoalB) && !GoalManager.GoalCompleted(GoalManager.GoalC))
        {
        }
        #endregion
        if (transform.FindChild("Exit") != null)
        {
            transform.FindChild("Exit").GetComponent<UIButton>().OnExecute += OnExit;
        }
        // IsMoving compares the position against this target; the panel starts from its position
        // plus StartOffset.
        targetPosition = new Vector3(0,8,-20);
        transform.position += StartOffset();
        GoalManager.GoalA = PlayerPrefs.GetInt("GoalA");
        GoalManager.GoalB = PlayerPrefs.GetInt("GoalB");
        GoalManager.GoalC = PlayerPrefs.GetInt("GoalC");
        // Local Y positions for rows 1 to 3, top to bottom. Update repeats the same three values
        // for replacement rows, so a change has to be made in both places.
        float distanceBuffer = 0.256376f;
        float distanceFromCenter = -0.06619596f;
        float lastoneBUFFER = -0.3842782f;
        #region Goal A
        GameObject InstA = Instantiate(GoalInst) as GameObject;
        MissionBriefGoal goalA = InstA.GetComponent<MissionBriefGoal>();
        goalA.Goal = GoalManager.GoalA;
        // Update finds rows by these names; with any other name it would spawn extra rows every
        // frame.
        goalA.name = "goal1";
        goalA.transform.parent = this.transform;
        goalA.transform.localPosition = new Vector3(0, distanceBuffer, -0.01f);
        #endregion
        #region Goal B
        GameObject InstB = Instantiate(GoalInst) as GameObject;
        MissionBriefGoal goalB = InstB.GetComponent<MissionBriefGoal>();
        goalB.Goal = GoalManager.GoalB;
        goalB.name = "goal2";
        goalB.transform.parent = this.transform;
        goalB.transform.localPosition = new Vector3(0, distanceFromCenter, -0.01f);
        #endregion
        #region Goal C
        GameObject InstC = Instantiate(GoalInst) as GameObject;
        MissionBriefGoal goalC = InstC.GetComponent<MissionBriefGoal>();
        goalC.Goal = GoalManager.GoalC;
        goalC.name = "goal3";
        goalC.transform.parent = this.transform;
        goalC.transform.localPosition = new Vector3(0, lastoneBUFFER, -0.01f);
        #endregion
        UpdateColor();
    }
    /// <summary>
    /// Notifies the listener, then clears the shared flag so the next panel starts with it false.
    /// </summary>
    protected override void OnDestroy()
    {
        if (GoalBoxDestroyed != null)
            GoalBoxDestroyed(this);
        AllowGoalInstDisappear = false;
    }
    /// <summary>
    /// True until the panel reaches targetPosition, by Unity's approximate Vector3 equality.
    /// IndividualGoal waits on this.
    /// </summary>
    public bool IsMoving
    {
        get { return targetPosition != transform.position; }
    }
    protected override void Update()
    {
        base.Update();

        float distanceBuffer = 0.256376f;
        float distanceFromCenter = -0.06619596f;
        float lastoneBUFFER = -0.3842782f;

        if (LoadResultOnExit)
        {
            if (transform.FindChild("Exit") != null)
            {
                // The button is hidden whenever any slot goal reads as completed and is shown
                // again otherwise.
                if (GoalManager.GoalCompleted(GoalManager.GoalA) || GoalManager.GoalCompleted(GoalManager.GoalB) || GoalManager.GoalCompleted(GoalManager.GoalC))
                {
                    transform.FindChild("Exit").gameObject.SetActiveRecursively(false);
                }
                else transform.FindChild("Exit").gameObject.SetActiveRecursively(true);
            }
        }

        #region Goal A
        // A missing goal1 child means its row object was destroyed. Slot A then gets a new pick,
        // changed only in memory here, and the new row is flagged ScrollIn.
        if (transform.FindChild("goal1") == null)
        {
            GoalManager.GoalA = GoalManager.GetFirstUnfinishedUnAssignedGoal();
            GameObject InstA = Instantiate(GoalInst) as GameObject;
            MissionBriefGoal goalA = InstA.GetComponent<MissionBriefGoal>();
            goalA.Goal = GoalManager.GoalA;
            goalA.ScrollIn = true;
            goalA.name = "goal1";
            goalA.transform.parent = this.transform;
            goalA.transform.localPosition = new Vector3(0, distanceBuffer, -0.01f);
        }
        #endregion
        #region Goal B
        if (transform.FindChild("goal2") == null)
        {
            GoalManager.GoalB = GoalManager.GetFirstUnfinishedUnAssignedGoal();
            GameObject InstB = Instantiate(GoalInst) as GameObject;
            MissionBriefGoal goalB = InstB.GetComponent<MissionBriefGoal>();
            goalB.Goal = GoalManager.GoalB;
            goalB.name = "goal2";
            goalB.transform.parent = this.transform;
            goalB.transform.localPosition = new Vector3(0, distanceFromCenter, -0.01f);
        }
        #endregion
        #region Goal C
        if (transform.FindChild("goal3") == null)
        {
            GoalManager.GoalC = GoalManager.GetFirstUnfinishedUnAssignedGoal();
            GameObject InstC = Instantiate(GoalInst) as GameObject;
            MissionBriefGoal goalC = InstC.GetComponent<MissionBriefGoal>();
            goalC.Goal = GoalManager.GoalC;
            goalC.name = "goal3";
            goalC.transform.parent = this.transform;
            goalC.transform.localPosition = new Vector3(0, lastoneBUFFER, -0.01f);
        }
        #endregion
    }
}
