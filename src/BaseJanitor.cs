/*
 * Holds the shared state of a janitor that waits in line for a slingshot, sits loaded in it, or
 * has been launched, and runs per-state behaviour through virtual OV_ hooks that subclasses fill
 * in. Setup places the janitor by its queue position. ReactToState is called from outside: it
 * first destroys a janitor outside the x range -12 to 12, then runs the hook for the current
 * State.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseJanitor : MonoBehaviour 
{
    public const float MAX_DRAG         = 1.2f;
    public const float SEPARATION       = 0.6f;
    public const float JUMP_HEIGHT      = 1.5f;
    public const float JUMP_TO_SLING_HEIGHT   = 1.2f;

    /// <summary>
    /// The list passed to Setup, walked by the broadcast below; subclasses also add and remove
    /// janitors from it.
    /// </summary>
    public List<BaseJanitor>    AllTheJanitors;
    public SlingShot            TheSlingShot;   
    public float                Damage;                 // This gets multiplied by the damage character takes from each interaction.
    public float                MaxSpeed;
    public int                  SlingOrder;             // How many slingshots before you
    public Vector2              Position;
    public Rigidbody2D          Body;
    public tk2dSpriteAnimator   Animator;
    public JanitorState         State;
    public Transform            TheTransform;
    public JanitorType          JanType;
    public bool                 WasLaunched;

    public virtual void Setup(List<BaseJanitor> AllJanitors, int slingOrder, SlingShot TheSling, GamePlayManager manager)
    {
        WasLaunched     = false;
        TheTransform    = transform;
        AllTheJanitors  = AllJanitors;
        TheSlingShot    = TheSling;
        SlingOrder      = slingOrder;

        // Only order 0 starts loaded, at the sling point; the rest stand in a row behind and below
        // it, so order 2 sits 1.2 units left and 1.2 units down from the sling point.
        if (slingOrder == 0)
        {
            State = JanitorState.DRAGGING_SLINGSHOT;
            TheSlingShot.AddCurrentlyHolding(this);
            Position = SlingShot.SlingPositionFromOrigin;
        }
        else
        {
            State = JanitorState.WAITING_FOR_SLINGSHOT;
            Position = SlingShot.SlingPositionFromOrigin - new Vector2(SlingOrder * SEPARATION, 0);
            Position.y -= JUMP_TO_SLING_HEIGHT;
        }

        TheTransform.position = Position;
    }

    public void ReactToState()
    {
        if (TheTransform.position.x < -12.0f)
        {
            Object.Destroy(gameObject);
            return;
        }

        if (TheTransform.position.x > 12.0f)
        {
            Object.Destroy(gameObject);
            return;
        }

        switch (State)
        {
            case JanitorState.WAITING_FOR_SLINGSHOT:
                OV_WaitingForSlingShot();
                break;
            case JanitorState.JUMPING_TO_SLINGSHOT:
                OV_JumpingToSlingShot();
                break;
            case JanitorState.DRAGGING_SLINGSHOT:
                OV_DraggingSlingshot();
                break;
            case JanitorState.FLYING:
                // Set on every flying tick, so it stays true once the janitor has flown, even
                // after State moves on.
                WasLaunched = true;
                OV_Flying();
                break;
            case JanitorState.AFTER_IMPACT:
                OV_AfterImpact();
                break;
            case JanitorState.GAMEFINISHED:
                GameFinished();
                break;
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        OV_OnCollisionWithSomething(collision);
    }

    public void OnCollisionStay2D(Collision2D collision)
    {
        OV_OnCollisionWithSomething(collision);
    }

    public virtual void OV_OnCollisionWithSomething(Collision2D Collided)
    {
    }

    public virtual void OV_WaitingForSlingShot()
    {
    }

    public virtual void OV_JumpingToSlingShot()
    {
    }

    public virtual void OV_DraggingSlingshot()
    {
    }

    public virtual void OV_Flying()
    {
    }

    public virtual void OV_AfterImpact()
    {
    }

    /// <summary>
    /// Freezes the janitor by zeroing its velocity and turning off gravity, which needs Body to be
    /// assigned.
    /// </summary>
    public virtual void GameFinished()
    {
        Body.velocity       = Vector2.zero;
        Body.gravityScale   = 0;
    }

    public virtual void BroadcastToAdvanceOneStepTowardsSlingShot()
    {
        int numJanitors = AllTheJanitors.Count;
        for (int c = 0; c < numJanitors; c++)
        {
            BaseJanitor janitor = AllTheJanitors[c];
            // The sender is skipped; every other janitor in the list gets the call whatever its
            // state, and each subclass decides what a step means.
            if (janitor != this)
            {
                janitor.OV_AdvanceOneStepTowardsSlingShot();
            }
        }
    }

    public virtual void OV_AdvanceOneStepTowardsSlingShot()
    {
    }
}
