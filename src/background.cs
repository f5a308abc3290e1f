/*
 * Keeps a field of distant meteors as children: 25 are made at start with lives randomized between
 * 1 and 15. After that, one more is added every 0.3 s while fewer than 25 remain.
 */
using UnityEngine;

public class background : MonoBehaviour
{
    public GameObject DistantMeteor;
    float Timer = 0.2f;

	// Use this for initialization
	void Start () 
	{
        for (int ii = 0; ii < 25; ii++)
        {
            CreateMeteor().RandomizeLife(1.0f, 15.0f);
        }
	}

    distantmeteor CreateMeteor()
    {
        GameObject ob = Instantiate(DistantMeteor) as GameObject;
        ob.transform.parent = transform;
        return ob.GetComponent<distantmeteor>();
    }
	// Update is called once per frame
    void Update()
    {
        // Dividing by timeScale makes the spawn timer run in unscaled seconds.
        Timer -= (Time.deltaTime / Time.timeScale);
        if (Timer < 0.0f && GetComponentsInChildren<distantmeteor>().Length < 25)
        {
            Timer = 0.3f;
            CreateMeteor();
        }
    }

}
