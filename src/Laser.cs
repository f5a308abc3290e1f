/*
 * Stretches the child named "Light" along this object's up direction to Height, shortening it
 * where a ray hits the Meteor layer, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Laser : MonoBehaviour
{

    public float Height;
    public bool IsOn = true;
    GameObject LaserLight;
    float BaseHeight = 1f;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < transform.GetChildCount(); i++) {
            if (transform.GetChild(i).name == "Light") {
                LaserLight = transform.GetChild(i).gameObject;
                LaserLight.layer = LayerMask.NameToLayer("Rocket");
                break;
            }
        }
        LaserLight.GetComponent<MeshRenderer>().transform.rotation = Quaternion.identity;
        LaserLight.transform.localScale = new Vector3(1f, 1f, 1f);

        // Measured at unit scale, so dividing by BaseHeight gives the y scale for any wanted
        // length.
        BaseHeight = LaserLight.GetComponent<MeshRenderer>().bounds.size.y;
    }

    float ScaleToAchieveHeight(float height) {
        return height / BaseHeight;
    }

    // Update is called once per frame
    void Update()
    {
        var currentScale = LaserLight.transform.localScale;

        Vector3 curPos = LaserLight.transform.localPosition;

        Vector3 rayDir = transform.rotation * Vector3.up;

        float castDistance = float.MaxValue;
        RaycastHit hit;

        if (Physics.Raycast(new Ray(transform.localPosition, rayDir), out hit, castDistance, 1 << LayerMask.NameToLayer("Meteor")))
        {
            // Stops half a unit short of the hit; with no hit, castDistance stays float.MaxValue
            // and Height wins.
            castDistance = (hit.point - transform.localPosition).magnitude - .5f;
        }

        float effectiveHeight = Height;
        // With Height 10 and a hit 4.5 away, effectiveHeight becomes 4.
        if (castDistance < Height) effectiveHeight = castDistance;


        LaserLight.transform.rotation = new Quaternion(0, 0, 1, 0);
        currentScale.y = ScaleToAchieveHeight(effectiveHeight);
        LaserLight.transform.localScale = currentScale;

        // Centring at half the length puts one end of the beam at the origin, e.g. y=2 for length
        // 4.
        LaserLight.transform.localPosition = Vector3.zero + new Vector3(0, effectiveHeight, 0) / 2;
        LaserLight.transform.rotation = transform.rotation;
    }
}
