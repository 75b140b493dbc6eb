// Stand-in for 2D Toolkit's tk2dSprite (plain: draws nothing; keeps sprite, colour, scale and its renderer's bounds).
using UnityEngine;

/// <summary>
/// A sprite of a collection. It draws nothing; it keeps a MeshRenderer on its object whose bounds
/// are the sprite's world size (pixels / pixels per meter x scale x the object's scale) centred on
/// the object, set on each SetSprite and scale change, so a 2D collider added afterwards takes the
/// sprite's size.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
    /// <summary>
    /// Tint; the alpha is what hides or fades the sprite.
    /// </summary>
    public Color color = Color.white;
    public int SortingOrder;
    public bool FlipX;

    tk2dSpriteCollectionData collection;
    int id;
    Vector3 spriteScale = Vector3.one;

    /// <summary>
    /// The shown sprite (its name), or null before any SetSprite.
    /// </summary>
    public tk2dSpriteDefinition CurrentSprite
    {
        get { return collection == null ? null : collection.spriteDefinitions[id]; }
    }

    public int spriteId
    {
        get { return id; }
        set { SetSprite(collection, value); }
    }

    /// <summary>
    /// The sprite's own scale, on top of the object's.
    /// </summary>
    public Vector3 scale
    {
        get { return spriteScale; }
        set { spriteScale = value; UpdateBounds(); }
    }

    void Awake()
    {
        UpdateBounds();
    }

    /// <summary>
    /// Shows sprite newId of newCollection; an id the collection lacks is logged and changes nothing.
    /// </summary>
    public void SetSprite(tk2dSpriteCollectionData newCollection, int newId)
    {
        if (newCollection == null || newId < 0 || newId >= newCollection.spriteDefinitions.Length)
        {
            Debug.LogError("tk2dSprite - Sprite id not found in collection: " + newId);
            return;
        }
        collection = newCollection;
        id = newId;
        UpdateBounds();
    }

    /// <summary>
    /// Shows the sprite called name; a name the collection lacks is logged and changes nothing.
    /// </summary>
    public void SetSprite(tk2dSpriteCollectionData newCollection, string name)
    {
        int newId = newCollection == null ? -1 : newCollection.GetSpriteIdByName(name);
        if (newId < 0)
        {
            Debug.LogError("tk2dSprite - Sprite not found in collection: " + name);
            return;
        }
        SetSprite(newCollection, newId);
    }

    public void SetSprite(int newId)
    {
        SetSprite(collection, newId);
    }

    public void SetSprite(string name)
    {
        SetSprite(collection, name);
    }

    public int GetSpriteIdByName(string name)
    {
        return collection.GetSpriteIdByName(name);
    }

    /// <summary>
    /// Puts the sprite's world size, centred on the object, into its MeshRenderer (added if missing).
    /// </summary>
    void UpdateBounds()
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer == null)
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
        Vector2 size = CurrentSprite == null ? Vector2.zero : CurrentSprite.size;
        Vector3 objectScale = transform.lossyScale;
        meshRenderer.bounds = new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * spriteScale.x * objectScale.x), Mathf.Abs(size.y * spriteScale.y * objectScale.y), 0));
    }
}
