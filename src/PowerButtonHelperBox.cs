/*
 * Shows the power-button tutorial only while the PowerButtonHelper preference is zero. Start hides
 * the power buttons and the panel's children, and Update counts down ten unpaused seconds. It then
 * saves the preference, pauses the game, raises the static tutorial flags and reveals everything,
 * and only from then on runs the base slide and fade. Pressing any power button sends the panel
 * out and clears both flags.
 */
using UnityEngine;

public class PowerButtonHelperBox : HelperBox
{
    public GameObject[] PowerUpButtons;
    private bool m_doBox;
    private float m_timerBeforeShow = 10f;

    public static bool DisplayTapper = false;
    public static bool InTutorial = false;

    protected override void Start()
    {
        base.Start();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows the box.
        m_doBox = PlayerPrefs.GetInt("PowerButtonHelper") <= 0;
        if (m_doBox)
        {
            foreach (var button in PowerUpButtons)
            {
                button.SetActiveRecursively(false);
                button.GetComponent<Powerbutton>().OnExecute += new UIButton.Execute(Execute);
            }
        }

        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActiveRecursively(false);
    }

    private void Execute(GameObject o)
    {
        m_State = HelperState.OUTGOING;
        DisplayTapper = false;
        InTutorial = false;
    }

    protected override void Update()
    {
        if (m_doBox)
        {
            if (m_timerBeforeShow > 0f)
            {
                // The countdown only advances while the game isn't paused.
                if (!UIStuff.Pause) m_timerBeforeShow -= Time.deltaTime;
                if (m_timerBeforeShow < 0f)
                {
                    PlayerPrefs.SetInt("PowerButtonHelper", 1);
                    UIStuff.Pause = true;
                    InTutorial = true;
                    DisplayTapper = true;

                    for (int i = 0; i < transform.childCount; ++i)
                        transform.GetChild(i).gameObject.SetActiveRecursively(true);

                    foreach (var button in PowerUpButtons)
                        button.SetActiveRecursively(true);
                }
            }
            if (m_timerBeforeShow < 0f)
            {
                base.Update();
            }
        }
    }
}
