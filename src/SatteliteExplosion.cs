/*
 * Plays the game-ending explosion. On start it sets GameUIControlCenter.FinalExplosion and pauses
 * UIStuff. Each frame the Blackout sprite's color rises until alpha reaches 0.8 while it scales
 * toward its starting x scale. After 1.5 real seconds the White flash brightens until alpha 1. It
 * then ends the game, unpauses, zeroes Healthbar.Health and fades the flash out, destroying itself
 * once the flash is dark and its audio has stopped.
 */
using UnityEngine;

public class SatteliteExplosion : MonoBehaviour
{

    tk2dSprite m_Flash;
    tk2dSprite m_Black;
    float m_fTimer;

    bool b_ComingOut = true;

    float baseScaleBlack;

    // Use this for initialization
    void Start()
    {
        // The prefab must have children named "White" and "Blackout".
        m_Flash = transform.FindChild("White").GetComponent<tk2dSprite>();
        m_Black = transform.FindChild("Blackout").GetComponent<tk2dSprite>();
        m_Black.color = new Color(0, 0, 0, 0);
        baseScaleBlack = m_Black.transform.localScale.x;

        GameUIControlCenter.FinalExplosion = true;

        // This pins the flash to the world origin, 5 units lower in z than this object. The
        // position is reapplied every frame.
        m_Flash.transform.position = Vector3.zero + new Vector3(0, 0, this.transform.position.z - 5);

        UIStuff.Pause = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Black.color.a < 0.8f)
        {
            // Adding white raises red, green and blue along with alpha. The last step can take
            // alpha slightly past 0.8.
            m_Black.color += new Color(1, 1, 1, 1) * Time.deltaTime / Time.timeScale * 1;
        }
        m_Flash.transform.position = Vector3.zero + new Vector3(0, 0, this.transform.position.z - 5);
        m_Black.transform.localScale = Interpolation.MoveTowards(m_Black.transform.localScale, new Vector3(baseScaleBlack, baseScaleBlack, 1), 5, 0.001f);
        if (b_ComingOut)
        {
            m_fTimer += Time.deltaTime / Time.timeScale;

            if (m_fTimer > 1.5f)
            {
                // At 0.45 per second, a flash that starts at alpha 0 reaches 1 about 2.2 s after
                // the 1.5 s delay.
                m_Flash.color += Color.white * Time.deltaTime / Time.timeScale * 0.45f;
            }

            if (m_Flash.color.a >= 1)
            {
                b_ComingOut = false;
            }
        }
        else
        {
            // Detaching sets parent to null, so the end-game handoff runs only on the first frame
            // of this phase.
            if (this.transform.parent != null)
            {
                StaticGameVariables.UIControlCenter.EndTheGame = true;
                StaticGameVariables.UIControlCenter.transform.parent = null;
                this.transform.parent = null;
                UIStuff.Pause = false;
            }
            Healthbar.Health = 0;
            m_Flash.color -= new Color(1, 1, 1, 1) * Time.deltaTime / Time.timeScale * 3;

            if (m_Flash.color.r < 0)
            {
                // Clamping to transparent black lets the destroy check below pass.
                m_Flash.color = new Color(0, 0, 0, 0);
            }

            // The object is destroyed only after its AudioSource stops, so the explosion sound
            // plays through.
            if (m_Flash.color.r <= 0 && !audio.isPlaying)
                Destroy(this.gameObject);
        }
    }
}
