/*
 * Gives an enemy hit points that shrink through the damage hook of a CollisionInformation
 * component it attaches at enable, next to a small box collider. Other code must call GermUpdate
 * each frame: the first call fills HP from MaxHP, later calls count down a half-second grace
 * window, and after it OnDeath destroys the object once HP reaches zero.
 */
using UnityEngine;

public class BaseEnemy : MonoBehaviour 
{
    public CollisionInformation CollInfo;
    public Rigidbody2D          Body;

    public float    HP;
    public bool     FirstTick;
    public float    MaxHP;
    public float    InvulnerableTime;

    void OnEnable () 
    {
        InvulnerableTime = 0.5f;
        FirstTick       = true; // Stats are initialized on the first tick. To avoid an issue with MaxHP being set after this function has called.
        Body            = GetComponent<Rigidbody2D>();
        CollInfo        = gameObject.AddComponent<CollisionInformation>();
        GetComponent<tk2dSprite>().SortingOrder = 4;
        CollInfo.DamageReceiver += DmgTake;
        CollInfo.BODYTYPE = BodyType.ENEMY;
        BoxCollider2D boxCollider   = gameObject.AddComponent<BoxCollider2D>();
        boxCollider.center          = new Vector2(0.2f,-0.29f);
        boxCollider.size            = new Vector2(0.15f,0.2f);
        OnEnabled();
    }

    void OnDisable()
    {
        CollInfo.DamageReceiver -= DmgTake;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        OnGermCollision(collision);
    }

    public virtual void OnGermCollision(Collision2D collision)
    {
    }

    public void DmgTake(float dmg)
    {
        HP -= dmg;
    }

    public virtual void GermUpdate()
    {
        if (FirstTick)
        {
            FirstTick   = false;
            HP          = MaxHP;
            return;
        }

        InvulnerableTime -= Time.deltaTime;

        // During the window, damage taken since the last call is undone by refilling HP, so an
        // enemy is never killed here in its first half second.
        if (InvulnerableTime > 0)
        {
            HP = MaxHP;
            return;
        }

        if (HP <= 0)
        {
            OnDeath();
        }
    }

    public virtual void OnEnabled()
    {

    }

    public virtual void OnDeath()
    {
        Object.Destroy(gameObject);
    }
}
