/*
 * Spawns one satellite as a child at this object's position on the first unpaused Update after
 * MakeSattelite is called. The flag is static, so several calls before then still produce one
 * satellite, made by whichever maker updates first.
 */
using UnityEngine;

public class SatteliteMaker : MonoBehaviour {

    public GameObject Sattelite;
    static bool SatteliteMakeNextUpdate = false;
    // Use this for initialization
    void Start()
    {
    }
   

    // Update is called once per frame
    void Update()
    {
        if (UIStuff.Pause == true)
            return;
        if (SatteliteMakeNextUpdate == true)
        {
            GameObject obj = Instantiate(Sattelite, transform.position, Quaternion.identity) as GameObject;
            obj.transform.parent = transform;
            SatteliteMakeNextUpdate = false;
        }

    }

    public static void MakeSattelite()
    {
        SatteliteMakeNextUpdate = true;
    }


}
