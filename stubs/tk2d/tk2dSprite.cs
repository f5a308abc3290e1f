// Stand-in for the tk2d sprite toolkit, a renderer: there is no art, so every sprite is a blank
// placeholder. Selecting a sprite by name gives that name's sprite, whose definition carries the
// name; an animation plays for a fixed placeholder time.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

// One shared collection that grows a blank definition for each new name it is asked for; the
// first one, id 0, has an empty name.
public class tk2dSpriteCollectionData
{
    internal static readonly tk2dSpriteCollectionData Placeholders = new tk2dSpriteCollectionData();

    public tk2dSpriteDefinition[] spriteDefinitions = { new tk2dSpriteDefinition { name = string.Empty } };

    internal int GetSpriteIdByName(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
            if (spriteDefinitions[i].name == name) return i;
        System.Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
        spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = name };
        return spriteDefinitions.Length - 1;
    }
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;
    [SerializeField] int _spriteId;

    public tk2dSpriteCollectionData collection { get { return tk2dSpriteCollectionData.Placeholders; } }
    public Color color { get { return _color; } set { _color = value; } }
    public Vector3 scale { get { return _scale; } set { _scale = value; } }
    public int spriteId { get { return _spriteId; } set { _spriteId = value; } }

    public string SpriteName
    {
        get { return collection.spriteDefinitions[_spriteId].name; }
        set { _spriteId = GetSpriteIdByName(value); }
    }

    public int GetSpriteIdByName(string name) { return collection.GetSpriteIdByName(name); }

    // There is no mesh to rebuild.
    public void Build() { }

    // The placeholder mesh: one unit square, times the sprite's scale, in local space.
    public Bounds GetBounds() { return new Bounds(Vector3.zero, _scale); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dAnimatedSprite : tk2dSprite
{
    const float PlaceholderClipSeconds = 1f;
    float m_playingUntil = -1f;

    public void Play(string name) { m_playingUntil = Time.time + PlaceholderClipSeconds; }

    public bool isPlaying() { return Time.time < m_playingUntil; }
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = string.Empty;

    public string text { get { return _text; } set { _text = value; } }

    // The text has no mesh to commit to.
    public void Commit() { }
}
