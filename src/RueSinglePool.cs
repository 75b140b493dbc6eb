using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool of RuePool: copies of Prefab that wait inactive in Bag until a Create call places one
/// and activates it. A copy counts as idle while it is inactive itself (activeSelf false).
/// </summary>
[System.Serializable]
public class RueSinglePool
{
    public string Name;
    /// <summary>
    /// Set by RuePool.OnEnable before PreInstance; idle copies are kept under it.
    /// </summary>
    public Transform Bag;
    public GameObject Prefab;
    /// <summary>
    /// How many copies PreInstance makes ahead.
    /// </summary>
    public int PreInstanceCount;
    /// <summary>
    /// Every copy made and not yet destroyed, active or idle.
    /// </summary>
    public List<RuePoolNode> Items = new List<RuePoolNode>();
    int Made;

    public void PreInstance()
    {
        for (int i = 0; i < PreInstanceCount; i++) { MakeCopy(); }
    }

    /// <summary>
    /// The template is made inactive for the copy, so the copy never runs before it is placed.
    /// </summary>
    RuePoolNode MakeCopy()
    {
        bool WasActive = Prefab.activeSelf;
        Prefab.SetActive(false);
        GameObject Copy = (GameObject)Object.Instantiate(Prefab);
        Prefab.SetActive(WasActive);
        Copy.transform.parent = Bag;
        RuePoolNode Node = Copy.AddComponent<RuePoolNode>();
        Items.Add(Node);
        return Node;
    }

    /// <summary>
    /// Reuses an idle copy or makes one, places it (world pose) while inactive, then activates it,
    /// so its OnEnable sees the final pose.
    /// </summary>
    GameObject Take(Transform Parent, Vector3 Pos, Quaternion Rot, bool Named)
    {
        RuePoolNode Node = Items.Find(N => N != null && !N.Destroyed && !N.gameObject.activeSelf);
        if (Node == null) { Node = MakeCopy(); }
        GameObject Item = Node.gameObject;
        if (Named) { Item.name = Name + Made++; }
        Transform T = Item.transform;
        T.parent = Parent;
        T.position = Pos;
        T.rotation = Rot;
        Item.SetActive(true);
        return Item;
    }

    Vector3 Here { get { return Prefab.transform.position; } }
    Quaternion Turn { get { return Prefab.transform.rotation; } }

    public GameObject Create() { return Take(Bag, Here, Turn, true); }
    public GameObject Create(Vector3 Pos) { return Take(Bag, Pos, Turn, true); }
    public GameObject Create(float X, float Y, float Z) { return Take(Bag, new Vector3(X, Y, Z), Turn, true); }
    public GameObject Create(Quaternion Rotation) { return Take(Bag, Here, Rotation, true); }
    public GameObject Create(Vector3 Pos, Quaternion Rotation) { return Take(Bag, Pos, Rotation, true); }
    public GameObject Create(float X, float Y, float Z, Quaternion Rotation) { return Take(Bag, new Vector3(X, Y, Z), Rotation, true); }

    public GameObject CreateUnnamed() { return Take(Bag, Here, Turn, false); }
    public GameObject CreateUnnamed(Vector3 Pos) { return Take(Bag, Pos, Turn, false); }
    public GameObject CreateUnnamed(float X, float Y, float Z) { return Take(Bag, new Vector3(X, Y, Z), Turn, false); }
    public GameObject CreateUnnamed(Quaternion Rotation) { return Take(Bag, Here, Rotation, false); }
    public GameObject CreateUnnamed(Vector3 Pos, Quaternion Rotation) { return Take(Bag, Pos, Rotation, false); }
    public GameObject CreateUnnamed(float X, float Y, float Z, Quaternion Rotation) { return Take(Bag, new Vector3(X, Y, Z), Rotation, false); }

    public GameObject CreateUnnamedWithParent(Transform Parent) { return Take(Parent, Here, Turn, false); }
    public GameObject CreateUnnamedWithParent(Transform Parent, Vector3 Pos) { return Take(Parent, Pos, Turn, false); }
    public GameObject CreateUnnamedWithParent(Transform Parent, float X, float Y, float Z) { return Take(Parent, new Vector3(X, Y, Z), Turn, false); }
    public GameObject CreateUnnamedWithParent(Transform Parent, Quaternion Rotation) { return Take(Parent, Here, Rotation, false); }
    public GameObject CreateUnnamedWithParent(Transform Parent, Vector3 Pos, Quaternion Rotation) { return Take(Parent, Pos, Rotation, false); }
    public GameObject CreateUnnamedWithParent(Transform Parent, float X, float Y, float Z, Quaternion Rotation) { return Take(Parent, new Vector3(X, Y, Z), Rotation, false); }

    /// <summary>
    /// Drops copies destroyed through the pool or already gone.
    /// </summary>
    public void CleanUp()
    {
        Items.RemoveAll(N => N == null || N.Destroyed);
    }

    public void DeactivateActives()
    {
        foreach (RuePoolNode N in Items)
        {
            if (N != null && N.gameObject.activeSelf) { N.gameObject.SetActive(false); }
        }
    }

    /// <summary>
    /// Destroys the idle copies.
    /// </summary>
    public void EmptyBag() { TrimPool(0); }

    /// <summary>
    /// Destroys every copy, active or idle.
    /// </summary>
    public void FlushPool()
    {
        foreach (RuePoolNode N in Items) { Kill(N); }
        CleanUp();
    }

    /// <summary>
    /// Keeps Count idle copies and destroys the idle ones beyond them.
    /// </summary>
    public void TrimPool(int Count)
    {
        foreach (RuePoolNode N in Items)
        {
            if (N != null && !N.Destroyed && !N.gameObject.activeSelf && Count-- <= 0) { Kill(N); }
        }
        CleanUp();
    }

    static void Kill(RuePoolNode N)
    {
        if (N == null) { return; }
        N.Destroyed = true;
        Object.Destroy(N.gameObject);
    }
}
