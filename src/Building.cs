/*
 * Tracks damage to one building through sprite stages. At start it picks the sprite named
 * buildingName plus "1", rests the building on the ground line and fits the BoxCollider to the
 * sprite. Every collision involving m_Building reports a hit to Game and moves the building one
 * stage on, reading the current stage from the digit in the sprite's name. Each stage shrinks the
 * collider to the new sprite height and lowers its center so its bottom stays put.
 * ExecuteInEditMode makes Start run in the editor as well.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Building : MonoBehaviour
{
    public GameObject m_Building;

    public AudioClip[] m_Sounds;

    public string buildingName = "a";

    /// <summary>
    /// Shared by every building and keyed by letter plus stage digit, for example "b1" maps to 243.
    /// </summary>
    private static Dictionary<string, float> s_Heights = new Dictionary<string, float>();

    tk2dSprite sprite;

    private float MaxBuildingHeight;

    private int building_id;
    // Use this for initialization
    void Start()
    {
        sprite = m_Building.transform.GetComponent<tk2dSprite>();

        // The Count check fills the table only once across all instances, because Add throws on a
        // duplicate key.
        if (s_Heights.Count == 0)
        {
            s_Heights.Add("a1", 127);
            s_Heights.Add("a2", 123);
            s_Heights.Add("a3", 78);

            s_Heights.Add("b1", 243);
            s_Heights.Add("b2", 168);
            s_Heights.Add("b3", 104);

            s_Heights.Add("c1", 72);
            s_Heights.Add("c2", 67);
            s_Heights.Add("c3", 56);

            s_Heights.Add("d1", 55);
            s_Heights.Add("d2", 42);
            s_Heights.Add("d3", 27);

            s_Heights.Add("e1", 115);
            s_Heights.Add("e2", 115);
            s_Heights.Add("e3", 115);

            s_Heights.Add("f1", 55);
            s_Heights.Add("f2", 46);
            s_Heights.Add("f3", 28);

            s_Heights.Add("g1", 94);
            s_Heights.Add("g2", 86);
            s_Heights.Add("g3", 58);

            s_Heights.Add("h1", 160);
            s_Heights.Add("h2", 160);
            s_Heights.Add("h3", 79);

            s_Heights.Add("i1", 120);
            s_Heights.Add("i2", 99);
            s_Heights.Add("i3", 73);

            s_Heights.Add("j1", 41);
            s_Heights.Add("j2", 34);
            s_Heights.Add("j3", 25);
        }


        // SetInitialFrame must run first, because SetYPos measures the chosen sprite's rendered
        // height.
        SetInitialFrame();
        SetYPos();

        Vector3 size = GetComponent<MeshRenderer>().bounds.size;
        // Dividing world bounds by local scale gives the local-space size that BoxCollider
        // expects. Depth is fixed at 5.
        size.x /= transform.localScale.x;
        size.y /= transform.localScale.y;
        size.z = 5;

        GetComponent<BoxCollider>().size = size;

        // This is the stage-1 height in local units, which later stages measure their collider
        // drop against.
        MaxBuildingHeight = GetComponent<MeshRenderer>().bounds.size.y / transform.localScale.y;
    }

    void OnCollisionEnter(Collision col)
    {
        // Only the first contact point decides whether the building sprite took part in the
        // collision.
        GameObject This = col.contacts[0].thisCollider.gameObject;
        GameObject Other = col.contacts[0].otherCollider.gameObject;

        if (This == m_Building || Other == m_Building)
        {
            Game.MeteorHasHitBuilding();

            GetNextLowerID();
        }
    }

    /// <summary>
    /// Health is the stage number, and a higher number means more damage. A sound plays when the
    /// stage rises, or when a stage-3 building is set to 3 again. Values of 4 or more play the
    /// sound but leave the sprite alone, so stage 3 is the last. Example: a hit at stage 3 passes
    /// 4, which plays a sound and returns.
    /// </summary>
    public void SetHealth(int health)
    {
        int oldHealth = this.BuildingStatus;
        int newHealth = health;

        if (oldHealth < health || (oldHealth == health && health == 3))
        {
            audio.PlayOneShot(m_Sounds[Random.Range(0, m_Sounds.Length)]);
        }
        if (newHealth >= 4)
        { return; }

        float oldHeight = GetComponent<MeshRenderer>().bounds.size.y;

        // For example, "b" plus 2 gives "b2". Build rebuilds the mesh so that the bounds reflect
        // the new sprite.
        sprite.SpriteName = BuildingID + newHealth;
        sprite.Build();

        float h1 = oldHeight;
        float h2 = GetComponent<MeshRenderer>().bounds.size.y;
        // If the height goes from 200 to 100, the ratio is 0.5 and the collider height halves.
        float ratioH = h2 / h1;

        BoxCollider b = transform.GetComponent<BoxCollider>();
        b.size = new Vector3(b.size.x, b.size.y * ratioH, b.size.z);

        float delta = MaxBuildingHeight - b.size.y;

        // Example: with a max height of 10 and a new height of 6, delta is 4 and the center moves
        // to -2. The bottom is then at -2 - 3 = -5, the same as the original -10/2.
        float ShouldFallBy = -delta * 0.5f;

        b.center = new Vector3(b.center.x, ShouldFallBy, b.center.z);
    }

    private void GetNextLowerID()
    {
        int newBuildingStatus = this.BuildingStatus;

        newBuildingStatus++;

        SetHealth(newBuildingStatus);
    }

    private int BuildingStatus
    {
        get
        {
            // Sprite names must be a letter followed by a stage digit, such as "a1". Otherwise
            // this parse fails.
            return int.Parse(this.NameFromID[1].ToString());
        }
    }

    private string BuildingID
    {
        get
        {
            return this.NameFromID[0].ToString();
        }
    }

    private string NameFromID
    {
        get
        {
            return sprite.collection.spriteDefinitions[sprite.spriteId].name;
        }
    }

    private void SetYPos()
    {
        Vector3 pos = transform.position;

        // Setting the center half the height above 0.62 puts the base at y = 0.62 whatever the
        // sprite's height.
        pos.y = GetComponent<MeshRenderer>().bounds.size.y / 2 + 0.62f;

        transform.position = pos;
    }

    private void SetInitialFrame()
    {

        string frame = "1";

        string initBuilding = this.buildingName.ToLower();

        sprite.SpriteName = initBuilding + frame;


        Vector3 size = GetComponent<MeshRenderer>().bounds.size;
        size.x /= transform.localScale.x;
        size.y /= transform.localScale.y;
        size.z = 5;

        GetComponent<BoxCollider>().size = size;

        MaxBuildingHeight = GetComponent<MeshRenderer>().bounds.size.y / transform.localScale.y;
    }

    void OnRenderObject()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
