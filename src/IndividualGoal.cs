/*
 * Goal reward row. Once its goal is completed, it pays its minerals into the saved "Minerals"
 * total five per frame, then slides right, fades and destroys itself. Its destruction calls
 * GoalManager.SetNewGoals, and instances are listed in a static list while they exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class IndividualGoal : MonoBehaviour
{
    private static List<IndividualGoal> goals = new List<IndividualGoal>();
    public int NumStars = 1;
    public int NumMinerals = 300;
    public int GoalID;
    private bool FadeOut;
    void Start()
    {
        IndividualGoal.goals.Add(this);

        transform.FindChild("NumMinerals").GetComponent<TextMesh>().text = NumMinerals.ToString();
    }

    void Update()
    {
        // Does nothing while the parent GoalScreen is still sliding into place.
        if (transform.parent != null)
        {
            GoalScreen box = transform.parent.GetComponent<GoalScreen>();
            if (box.IsMoving)
            {
                return;
            }
        }
        // The row is detached so it moves on its own. It moves 20 units right and loses 5 alpha
        // per unscaled second (deltaTime / timeScale), so from alpha 1 it is gone in about 0.2 s.
        if (FadeOut)
        {
            transform.parent = null;
            Vector3 finPos = transform.position;
            finPos.x += Time.deltaTime / Time.timeScale * 20;
            transform.position = finPos;
            Color col = GetComponent<MeshRenderer>().material.color;
            if (col.a > 1)
                col.a = 1;
            col.a -= Time.deltaTime / Time.timeScale * 5;
            GetComponent<MeshRenderer>().material.color = col;
            if (col.a <= 0)
            {
                Destroy(this.gameObject);
            }
            return;
        }
        // Pays in steps of 5 per frame and writes the total back; for example, 12 left pays 5, 5
        // and then 2.
        if (GoalManager.GoalCompleted(GoalID))
        {
            int minerals = PlayerPrefs.GetInt("Minerals");
            if (NumMinerals > 5)
            {
                minerals += 5;
                NumMinerals -= 5;
            }
            else
            {
                minerals += NumMinerals;
                NumMinerals = 0;
            }
            transform.FindChild("NumMinerals").GetComponent<TextMesh>().text = NumMinerals.ToString();
            PlayerPrefs.SetInt("Minerals", minerals);
        }  
        // Zero remaining starts the fade, which also happens for a row set up with NumMinerals 0.
        bool hasMineralsLeft = NumMinerals == 0;
        if (hasMineralsLeft)
            FadeOut = true;
    }
    void OnDestroy()
    {
        IndividualGoal.goals.Remove(this);
        GoalManager.SetNewGoals();
    }
}
