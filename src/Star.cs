/*
 * The first Star to start spawns fifteen clones under the same parent, each at a random spot with
 * a random scale and alpha. Every star idles on the star1 frame and starts its twinkle animation
 * on about one idle frame in a hundred. The static FirstStar flag is reset when that first star is
 * destroyed, so a later first Star spawns a new set.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    private bool IAmFirst;

    private static bool FirstStar = true;

    void Start()
    {
        if (FirstStar)
        {
            IAmFirst = true;
            // Cleared before cloning so the clones' own Start doesn't spawn more stars.
            FirstStar = false;
            for (int index = 0; index < 15; index++)
            {
                // Clones are placed at x in -9.95..9.95 and y in 10..19.5, keeping this star's z.
                GameObject go = (GameObject)Instantiate(gameObject, new Vector3(Interpolation.RandomFloatInRange(-9.95f, 9.95f), Interpolation.RandomFloatInRange(10f, 19.5f), transform.position.z), Quaternion.identity);
                go.transform.parent = transform.parent;
                Vector3 scale = go.transform.localScale;
                float s = Interpolation.RandomFloatInRange(.1f, .8f);
                scale = scale * s;
                go.transform.localScale = scale;
                Color c = Color.white;
                c.a *= Interpolation.RandomFloatInRange(.25f, .9f);
                go.GetComponent<tk2dAnimatedSprite>().color = c;
                go.transform.parent = transform.parent;
            }
        }
    }

    void Update()
    {
        if (!GetComponent<tk2dAnimatedSprite>().isPlaying() && Interpolation.RandomFloatInRange(0f, 1f) > 0.99f)
        {
            GetComponent<tk2dAnimatedSprite>().Play("twinkle");
        }
        else if (!GetComponent<tk2dAnimatedSprite>().isPlaying())
        {
            GetComponent<tk2dAnimatedSprite>().spriteId = GetComponent<tk2dAnimatedSprite>().GetSpriteIdByName("star1");
        }
    }

    void OnDestroy()
    {
        if (IAmFirst)
        {
            FirstStar = true;
        }
    }
}
