/*
 * Shows the saved mineral count and pulses its scale whenever the value changes.
 */
using UnityEngine;

public class MineralDisplayBox : MonoBehaviour
{
    Numbers MineralCount;
    void Start()
    {
        MineralCount = transform.FindChild("Minerals").GetComponent<Numbers>();
        BaseScale = MineralCount.transform.localScale;
    }

    float ChangeTimer = 0;
    bool FirstUpdate = true;
    Vector3 BaseScale = Vector3.one;
    /// <summary>
    /// ChangeTimer falls from 1 to 0 at 2 per unscaled second, which takes 0.5 s. The scale is
    /// BaseScale × (sin((1 − t)π) × 0.5 + 1): 1× at both ends and 1.5× at t = 0.5. FirstUpdate
    /// keeps the first load from pulsing.
    /// </summary>
    void Update()
    {
        if (ChangeTimer > 0)
        {
            ChangeTimer -= Time.deltaTime / Time.timeScale * 2;
            if (ChangeTimer < 0)
                ChangeTimer = 0;
            MineralCount.transform.localScale = BaseScale * (Mathf.Sin((1 - ChangeTimer) * Mathf.PI) * 0.5f + 1);
        }
        if (MineralCount.DisplayNumber != PlayerPrefs.GetInt("Minerals").ToString() && !FirstUpdate)
        {
            ChangeTimer = 1;
        }
        MineralCount.DisplayNumber = PlayerPrefs.GetInt("Minerals").ToString();
        FirstUpdate = false;
    }
}
