/*
 * When started, tints every child ParticleAnimator's color keyframes by multiplying each channel
 * by ExplosionColor, then plays Sound once if it is set. Example: a white keyframe with
 * ExplosionColor (1, 0.5, 0, 1) becomes (1, 0.5, 0, 1).
 */
using UnityEngine;

public class ExplosionMeteorHD : MonoBehaviour
{
    public AudioClip Sound;

    public Color ExplosionColor;
	// Use this for initialization
	void Start () 
    {
        ParticleAnimator[] anims = GetComponentsInChildren<ParticleAnimator>();

        foreach (ParticleAnimator anim in anims)
        {
            Color[] cols = new Color[anim.colorAnimation.Length];

            for (int i = 0; i < anim.colorAnimation.Length; i++)
            {
                cols[i] = anim.colorAnimation[i];

                cols[i].r *= ExplosionColor.r;
                cols[i].g *= ExplosionColor.g;
                cols[i].b *= ExplosionColor.b;
                cols[i].a *= ExplosionColor.a;
            }

            // The whole array is assigned back so that the edited keyframes take effect.
            anim.colorAnimation = cols;
        }

        if (this.Sound != null)
        {
            audio.PlayOneShot(this.Sound);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
