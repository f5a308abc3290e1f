/*
 * Throws a debris chunk along a random arc. It starts with random sideways and upward speed, loses
 * 1 unit/s of vertical speed every real second and spins at a random rate. It uses a random debris
 * sprite and an enlarged scale, drops Smoke along the way, and destroys itself after 3 real
 * seconds.
 */
using UnityEngine;

public class Piece : MonoBehaviour
{
    float Life = 3;
    public Vector3 dir;

    public Vector3 position;

    public GameObject Smoke;

    int CreateEvery0 = 0;

    float spinSpeed;
	// Use this for initialization
	void Start () 
    {
        dir.z = 0;

        dir.x = Interpolation.RandomFloatInRange(-1, 1);
        dir.y = Interpolation.RandomFloatInRange(1, 3);

        GetComponent<tk2dSprite>().SpriteName = "debris_" + Interpolation.RandomIntInRage(1, 5);

        transform.localScale += Vector3.one * Interpolation.RandomFloatInRange(1, 3);

        spinSpeed = Interpolation.RandomFloatInRange(-5, 5);
	}
	
	// Update is called once per frame
	public void Update () 
    {
        transform.position += dir * Time.deltaTime / Time.timeScale * 1;

        dir.y -= Time.deltaTime / Time.timeScale;

        transform.RotateAround(new Vector3(0, 0, 1), spinSpeed * Time.deltaTime / Time.timeScale);

        Life -= Time.deltaTime / Time.timeScale;

        if (Life < 0)
            Destroy(this.gameObject);

        // The counter starts at 0, so smoke appears on the first frame. After that it resets to 10
        // and fires when it drops below 0, which is every 11 frames.
        if (--CreateEvery0 < 0)
        {
            CreateEvery0 = 10;
            // Each puff sits 0.1 behind in z, at three quarters of the chunk's scale.
            GameObject g = Instantiate(this.Smoke, this.transform.position + new Vector3(0, 0, 0.1f), Quaternion.identity) as GameObject;
            g.transform.parent = this.transform.parent;
            g.transform.localScale = this.transform.localScale * 0.75f;
        }

	}
}
