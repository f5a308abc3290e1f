/*
 * Shows one GoalManager goal as a banner, setting its text and a difficulty colour whenever Goal
 * differs from the one last applied. With ScrollIn it starts 40 units left of its placed x and
 * slides back. In play mode, once the goal is completed and GoalScreen allows it, the banner
 * slides right; past x 20 it marks the goal cleared, destroys itself and adds minerals in
 * PlayerPrefs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MissionBriefGoal : MonoBehaviour {

    float ScrollInTarXPos;
    public bool ScrollIn;
	public int Goal;
    /// <summary>
    /// Starts at -1 so the first Update always runs SetGoal.
    /// </summary>
    int CurrentGoal = -1;

    Vector3 PositionOnComplete;

    bool Completed = false;

	void Start () {
        if (ScrollIn)
        {
            ScrollInTarXPos = transform.position.x;
            transform.position += new Vector3(-40f, 0f, 0f);
        }
	}
	
    /// <summary>
    /// Lets completed banners leave only once the end screen has loaded.
    /// </summary>
    void SwipedIn(Swipe s) {
        if (GameUIControlCenter.EndScreenLoaded)
        {
            GoalScreen.AllowGoalInstDisappear = true;
        }
    }
	void SetGoal()
	{
		transform.FindChild("Text").GetComponent<TextMesh>().text = GoalManager.GetGoal((GOAL_ENUM)Goal).GoalText;
		CurrentGoal = Goal;
		// Difficulties other than 1 to 3 keep the current colour; difficulty 1 is drawn at quarter
		// alpha.
		switch (GoalManager.GetGoal((GOAL_ENUM)Goal).Difficulty)
		{
		case 1:
	            GetComponent<tk2dSprite>().color = new Color(32f/255f, 140f/255f, 190f/255f, 0.25f);
				break;
		case 2:
            GetComponent<tk2dSprite>().color = new Color(20f/255f, 50f/255f, 122f/255f);
				break;
		case 3:
            GetComponent<tk2dSprite>().color = new Color(128f/255f, 50f/255f, 177f/255f);
			break;
		}
	}
	void Update () {
        if (ScrollIn && !Completed)
        {
            transform.position = Interpolation.MoveTowards(transform.position, new Vector3(ScrollInTarXPos, transform.position.y, transform.position.z), 5f, 0.01f);
        }
        if (Goal != CurrentGoal)
        {
            SetGoal();
        }
        if (Application.isPlaying)
        {
            if (GoalManager.GetGoal((GOAL_ENUM)Goal).Completed && GoalScreen.AllowGoalInstDisappear && !Completed)
            {
                Completed = true;
                PositionOnComplete = transform.position;
            }
        }
        if (Completed)
        {
            // Dividing by timeScale cancels time scaling, so the banner moves 40 units per real
            // second.
            transform.position += new Vector3(40f, 0f, 0f) * Time.deltaTime / Time.timeScale;
            if (transform.position.x > 20)
            {
                GoalManager.GetGoal((GOAL_ENUM)Goal).Cleared = true;
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so this reward line still runs;
                // difficulty 2 adds 1000.
                PlayerPrefs.SetInt("Minerals", PlayerPrefs.GetInt("Minerals") + GoalManager.GetGoal((GOAL_ENUM)Goal).Difficulty * 500);
            }
        }
	}

    void GoneOut(Swipe s)
    {
        Destroy(gameObject);
    }
}
