/*
 * Holds a list of RueSinglePool objects and routes static create, flush, trim, empty and
 * deactivate calls to the entry whose index equals the PoolTag's integer value. OnEnable gives
 * each pool its own child transform as its Bag, and only after that calls the pool's PreInstance.
 * LateUpdate calls CleanUp on every pool each frame. DestroyItem flags an object's RuePoolNode as
 * destroyed before handing the object to Destroy.
 */
using System.Collections.Generic;
using UnityEngine;
[AddComponentMenu("RueFrameWork/RuePool")]
public class RuePool : MonoBehaviour
{
    public static RuePool UniqueInstance;

    public bool Hide;
    [HideInInspector]
    public List<RueSinglePool> Pools = new List<RueSinglePool>();
    [HideInInspector]
    public List<GameObject> AllPrefabs = new List<GameObject>();
    public string NameSearch = string.Empty;
    /// <summary>
    /// Because the assignment is in the constructor, the most recently constructed RuePool becomes
    /// UniqueInstance, even before its OnEnable runs.
    /// </summary>
    public RuePool() { UniqueInstance = this; }

    void OnEnable()
    {
        DontDestroyOnLoad(gameObject);
        int Total = Pools.Count;
        Transform TheParent = transform;
        for (int S = 0; S < Total; S++)
        {
            // Example: a pool named "Bullet" gets a new child GameObject "BulletPool" under this
            // transform, and that child is assigned as its Bag.
            GameObject BagObject = new GameObject(Pools[S].Name + "Pool");
            Transform Bag = BagObject.transform;
            Bag.parent = TheParent;
            Pools[S].Bag = Bag;
            Pools[S].PreInstance();
        }
    }

    /// <summary>
    /// The CreateUnnamed overloads forward to RueSinglePool.Create, and the Create overloads below
    /// forward to RueSinglePool.CreateUnnamed. Here the tag value is used as the index with no
    /// offset, unlike RueGlobal's minus one.
    /// </summary>
    public static GameObject CreateUnnamed(PoolTag ID) { return UniqueInstance.Pools[(int)ID].Create(); }
    public static GameObject CreateUnnamed(PoolTag ID, Transform Location) { return UniqueInstance.Pools[(int)ID].Create(Location.position, Location.rotation); }
    /// <summary>
    /// Offset is added in world axes to Location.position and is not rotated by Location.rotation.
    /// </summary>
    public static GameObject CreateUnnamed(PoolTag ID, Transform Location, Vector3 Offset) { return UniqueInstance.Pools[(int)ID].Create(Location.position + Offset, Location.rotation); }
    public static GameObject CreateUnnamed(PoolTag ID, Vector3 Pos) { return UniqueInstance.Pools[(int)ID].Create(Pos); }
    /// <summary>
    /// With the defaults, CreateUnnamed(tag, 5f) places the object at (5, 0, 0).
    /// </summary>
    public static GameObject CreateUnnamed(PoolTag ID, float X, float Y = 0f, float Z = 0f) { return UniqueInstance.Pools[(int)ID].Create(X, Y, Z); }
    public static GameObject CreateUnnamed(PoolTag ID, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].Create(Rotation); }
    public static GameObject CreateUnnamed(PoolTag ID, Vector3 Pos, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].Create(Pos, Rotation); }
    public static GameObject CreateUnnamed(PoolTag ID, float X, float Y, float Z, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].Create(X, Y, Z, Rotation); }

    public static GameObject Create(PoolTag ID) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(); }
    public static GameObject Create(PoolTag ID, Transform Location) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(Location.position, Location.rotation); }
    public static GameObject Create(PoolTag ID, Transform Location, Vector3 Offset) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(Location.position + Offset, Location.rotation); }
    public static GameObject Create(PoolTag ID, Vector3 Pos) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(Pos); }
    public static GameObject Create(PoolTag ID, float X, float Y = 0f, float Z = 0f) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(X, Y, Z); }
    public static GameObject Create(PoolTag ID, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(Rotation); }
    public static GameObject Create(PoolTag ID, Vector3 Pos, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(Pos, Rotation); }
    public static GameObject Create(PoolTag ID, float X, float Y, float Z, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].CreateUnnamed(X, Y, Z, Rotation); }

    /// <summary>
    /// Each of these overloads forwards Parent and the position or rotation to the pool's
    /// CreateUnnamedWithParent, following the same shapes as the Create overloads.
    /// </summary>
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent); }
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent, Transform Location) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent, Location.position, Location.rotation); }
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent, Vector3 Pos) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent, Pos); }
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent, float X, float Y = 0f, float Z = 0f) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent, X, Y, Z); }
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent, Rotation); }
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent, Vector3 Pos, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent, Pos, Rotation); }
    public static GameObject CreateWithParent(PoolTag ID, Transform Parent, float X, float Y, float Z, Quaternion Rotation) { return UniqueInstance.Pools[(int)ID].CreateUnnamedWithParent(Parent, X, Y, Z, Rotation); }

    public static void FlushPool(PoolTag ID) { UniqueInstance.Pools[(int)ID].FlushPool(); }
    public static void TrimPool(PoolTag ID, int count) { UniqueInstance.Pools[(int)ID].TrimPool(count); }
    public static void EmptyAllPools()
    {
        // The bound i is read once from Pools.Count before the loop starts.
        for (int i = UniqueInstance.Pools.Count, j = 0; j < i; j++)
        { UniqueInstance.Pools[j].EmptyBag(); }
    }
    public static void DeactivateAll()
    {
        for (int i = UniqueInstance.Pools.Count, j = 0; j < i; j++)
        { UniqueInstance.Pools[j].DeactivateActives(); }
    }

    /// <summary>
    /// An object without a RuePoolNode is destroyed without any flag being set. Unity's Destroy
    /// takes effect at the end of the current frame.
    /// </summary>
    public static void DestroyItem(GameObject DestroyMe)
    {
        RuePoolNode Node = DestroyMe.GetComponent<RuePoolNode>();
        if (Node != null) { Node.Destroyed = true; }
        Destroy(DestroyMe);
    }
    void LateUpdate()
    {
        // Running in LateUpdate means CleanUp comes after every Update of the frame, visiting the
        // pools in list order.
        for (int i = Pools.Count, j = 0; j < i; j++) { Pools[j].CleanUp(); }
    }
}
