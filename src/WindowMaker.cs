/*
 * Builds a corner piece for this object's mesh: it copies the Sprite template as a child, shows
 * the "windowbottomleft" sprite sized to one world unit, and places it just outside the mesh's
 * bottom-left corner. The template is destroyed afterwards and the field cleared.
 */
using UnityEngine;

public class WindowMaker : MonoBehaviour {

    public GameObject Sprite;
	
    void Start () {
        float width = GetComponent<MeshRenderer>().bounds.size.x;
        float height = GetComponent<MeshRenderer>().bounds.size.y;

        GameObject tempS = Instantiate(Sprite) as GameObject;
        tk2dSprite topLeftS = tempS.GetComponent<tk2dSprite>();

        topLeftS.SpriteName = "windowbottomleft";
        topLeftS.gameObject.transform.parent = transform;

        // The factor that turns the measured width into 1; a sprite 0.25 wide gives 4.
        float scale = SizeToScale(1, topLeftS.GetComponent<MeshRenderer>().bounds.size.x);
        topLeftS.transform.localScale = new Vector3(scale * 1 / transform.localScale.x, scale * 1 / transform.localScale.y, 1);

        float thatHeight = topLeftS.GetComponent<MeshRenderer>().bounds.size.y;
        float thatWidth = topLeftS.GetComponent<MeshRenderer>().bounds.size.x;

        Vector3 goalPos = topLeftS.transform.localPosition;

        // Half the mesh size plus half the piece size puts the piece's centre beyond the corner so
        // its edges touch the mesh from outside; dividing by the parent scale turns these world
        // offsets into local ones.
        goalPos.y = -height / 2f - thatHeight / 2f;
        goalPos.x = -width / 2f - thatWidth / 2f;

        goalPos.x /= transform.localScale.x;
        goalPos.y /= transform.localScale.y;

        topLeftS.transform.localPosition = goalPos;

        Destroy(Sprite);
        Sprite = null;
	}

	void Update () {
	
	}
    float SizeToScale(float targetSize, float currentSize)
    {
        return targetSize / currentSize;
    }
}
