/*
 * Once below y 0, reports a collection of 5 to MeteorHitStreak and destroys itself.
 */
using UnityEngine;

public class Mineral : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (transform.position.y < 0)
        {
            MeteorHitStreak.MineralCollected(transform, 5);
            Destroy(this.gameObject);
        }
    }
}
