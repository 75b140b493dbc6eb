// Stand-in for 2D Toolkit's tk2dSpriteCollectionData, tk2dSpriteDefinition and tk2dSpriteCollectionSize (plain: sprite names and sizes, made at run time).
using UnityEngine;

/// <summary>
/// A sprite collection: the sprites' names and world sizes, indexed by sprite id. The stand-in
/// draws nothing, so no texture is kept.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions;

    /// <summary>
    /// Makes a collection on a new GameObject, as tk2d does: sprite i is names[i], regions[i] gives
    /// its pixel width and height, which size turns into world units. The anchors are not kept:
    /// the stand-in centres every sprite on its object.
    /// </summary>
    public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, string[] names, Rect[] regions, Vector2[] anchors)
    {
        tk2dSpriteCollectionData data = new GameObject("tk2dSpriteCollectionData").AddComponent<tk2dSpriteCollectionData>();
        data.spriteDefinitions = new tk2dSpriteDefinition[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            data.spriteDefinitions[i] = new tk2dSpriteDefinition();
            data.spriteDefinitions[i].name = names[i];
            data.spriteDefinitions[i].size = new Vector2(regions[i].width, regions[i].height) / size.pixelsPerMeter;
        }
        return data;
    }

    /// <summary>
    /// The id of the sprite called name, or -1 when the collection has none.
    /// </summary>
    public int GetSpriteIdByName(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i].name == name)
                return i;
        }
        return -1;
    }
}

/// <summary>
/// One sprite of a collection: its name and its world size at scale 1.
/// </summary>
public class tk2dSpriteDefinition
{
    public string name;
    public Vector2 size;
}

/// <summary>
/// How a collection turns pixels into world units.
/// </summary>
public class tk2dSpriteCollectionSize
{
    public float pixelsPerMeter;

    public static tk2dSpriteCollectionSize PixelsPerMeter(float pixelsPerMeter)
    {
        tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();
        size.pixelsPerMeter = pixelsPerMeter;
        return size;
    }
}
