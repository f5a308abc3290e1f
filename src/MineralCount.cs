/*
 * Each frame, shows the saved "Minerals" value through the Numbers component.
 */
using UnityEngine;

public class MineralCount : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        this.transform.GetComponent<Numbers>().DisplayNumber = PlayerPrefs.GetInt("Minerals").ToString();
    }
}
