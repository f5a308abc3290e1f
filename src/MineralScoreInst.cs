/*
 * Floating score popup that shows Score each frame, rising 5 units and growing 3 per axis per
 * second of scaled time.
 */
using UnityEngine;

public class MineralScoreInst : MonoBehaviour
{
    public int Score;
    void Start()
    {
    }

    void Update()
    {
        Vector3 finalPosition = transform.position;
        finalPosition.y += Time.deltaTime * 5;
        transform.position = finalPosition;
        transform.localScale += new Vector3(1, 1, 1) * Time.deltaTime * 3;
        gameObject.GetComponent<Numbers>().DisplayNumber = Score.ToString();
        // Above y 3 it fades at 2 alpha per second and is destroyed at 0. Starting from y 0 and
        // alpha 1, it rises for 0.6 s and then fades for 0.5 s.
        if (transform.position.y > 3)
        {
            Color col = gameObject.GetComponent<tk2dSprite>().color;
            col.a -= Time.deltaTime * 2;
            gameObject.GetComponent<tk2dSprite>().color = col;
            if (col.a <= 0)
                Destroy(gameObject);
        }
    }
}
