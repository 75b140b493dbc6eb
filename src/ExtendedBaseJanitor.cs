/*
 * Adds the playable behaviour shared by the janitor types: pulling and releasing the slingshot by
 * touch, the hops of the waiting queue, the jump into the sling, collision damage, and removal
 * once a launched janitor rests. Setup subscribes to EasyTouch drag and tap events, which
 * OnDisable removes. Releasing in DRAGGING_SLINGSHOT turns the janitor into a Rigidbody2D
 * projectile in FLYING and tells the others to move up; its first collision switches to
 * AFTER_IMPACT. Subclasses customise through Tapped, Slinged, OnFirstImpact and the other virtual
 * hooks.
 */
using UnityEngine;

public class ExtendedBaseJanitor : BaseJanitor 
{
    protected bool          AdvancingTowardsSlingShot;
    /// <summary>
    /// StartPosition, MidPoint and TargetPosition are the three points of the current hop,
    /// interpolated by ElapsedTime as it grows from 0 to 1.
    /// </summary>
    protected Vector2       StartPosition;
    protected Vector2       TargetPosition;
    protected Vector2       MidPoint;
    protected float         ElapsedTime;
    public CollisionInformation Info;
    protected bool              FirstImpact;
    /// <summary>
    /// Seconds spent below 0.65 units per second after impact; any faster frame resets it.
    /// </summary>
    protected float             InactiveTime;

    /// <summary>
    /// Counts down the idle pause before the next bounce in line, then is reused to count the
    /// bounce itself up from 0 to 1.
    /// </summary>
    protected float             WaitForAnimationTime;
    protected bool              AnimatingInPosition;

    /// <summary>
    /// Drawing offset added to the position in Setup, while dragging and while jumping into the
    /// sling.
    /// </summary>
    Vector2                     offset = new Vector2(0.15f,-0.15f);

    protected GamePlayManager Manager;

	public override void Setup(System.Collections.Generic.List<BaseJanitor> AllJanitors, int slingOrder, SlingShot TheSling, GamePlayManager manager)
    {
        base.Setup(AllJanitors,slingOrder,TheSling,manager);

        Manager         = manager;
        Info            = gameObject.AddComponent<CollisionInformation>();
        Info.BODYTYPE   = BodyType.JANITOR;
        InactiveTime    = 0;
        WaitForAnimationTime = Random.Range(1.0f,3.0f);
        AnimatingInPosition = false;
        FirstImpact     = false;
        gameObject.layer= LayerMask.NameToLayer("Janitors");
        AdvancingTowardsSlingShot = false;
        ElapsedTime = 0;

        GetComponent<tk2dSprite>().SortingOrder = 4;
        CircleCollider2D collider = GetComponent<CircleCollider2D>();
        // The radius is quadrupled here and quartered again at release, so the enlarged size lasts
        // only until launch.
        collider.radius *= 4;
        collider.sharedMaterial = StartAJGame.Instance.JanitorMaterial;

        EasyTouch.On_DragStart  += EasyTouch_On_DragStart;
        EasyTouch.On_Drag       += EasyTouch_On_Drag;
        EasyTouch.On_DragEnd    += EasyTouch_On_DragEnd;
        EasyTouch.On_SimpleTap  +=EasyTouch_On_SimpleTap;

        gameObject.GetComponent<CircleCollider2D>().center = Vector2.zero;
        TheTransform = transform;
        TheTransform.position += new Vector3(offset.x,offset.y);
        StartPosition = TheTransform.position;
    }

    void EasyTouch_On_SimpleTap (Gesture gesture)
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;    
        }
        // Tapped fires only in FLYING, for a tap on this janitor, on nothing, or on any object not
        // tagged UI_Item; taps on UI items are ignored.
        if (gesture.pickObject != null)
        {
            if ((gesture.pickObject == this.gameObject) )
            {
                if( State == JanitorState.FLYING)
                {
                    Tapped();    
                }
            }
            else if (gesture.pickObject.tag != "UI_Item")
            {
                if( State == JanitorState.FLYING)
                {
                    Tapped();    
                }
            }
        }
        else if( State == JanitorState.FLYING)
        {
            Tapped();    
        }
    }

    public virtual void Tapped()
    {
    }

    public virtual void Slinged()
    {
    }

    void EasyTouch_On_DragEnd (Gesture gesture)
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;    
        }
        if ((gesture.pickObject == this.gameObject) && State == JanitorState.DRAGGING_SLINGSHOT)
        {
            Slinged();

            TheSlingShot.LetGoOfHolding();
            State = JanitorState.FLYING;
            // Launch velocity points from the janitor toward the sling point and grows with that
            // distance d as 6.7·d + 1.17·d²; for d = 1.2 that is about 8.04 + 1.68 = 9.7 units per
            // second.
            Vector2 DirectionTo = SlingShot.SlingPositionFromOrigin - new Vector2(TheTransform.position.x,TheTransform.position.y);

            // Body is added only at release; collision handling returns early while Body is null.
            Body = gameObject.AddComponent<Rigidbody2D>();
            // SetMass writes Body.mass, so it has to run after the Rigidbody2D is added.
            SetMass();
            Body.gravityScale = 0.56f;
            float mag       = DirectionTo.magnitude;
            Body.velocity   = DirectionTo.normalized * 6.7f * mag + DirectionTo.normalized * mag * mag * 1.17f;

            StartAJGame.Instance.TheCamera.Target = TheTransform;
            StartAJGame.Instance.TheCamera.ChaseSpeed = 100;

            GetComponent<CircleCollider2D>().radius *= 0.25f;

            BroadcastToAdvanceOneStepTowardsSlingShot();
        }
    }

    protected virtual void SetMass()
    {
        // Sets the damage multiplier and mass per type; a type not listed keeps the Damage and
        // mass it already had.
        switch (JanType)
        {
            case JanitorType.RED: Damage = 2.6f; Body.mass = 6f; break;
            case JanitorType.BLUE: Damage = 6f; Body.mass = 2.0f; break;
            case JanitorType.YELLOW: Damage = 1.0f; Body.mass = 8; break;
            case JanitorType.GREEN: Damage = 2; Body.mass = 6; break;

        }
    }

    void EasyTouch_On_Drag (Gesture gesture)
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;
        }
        if ((gesture.pickObject == this.gameObject) && State == JanitorState.DRAGGING_SLINGSHOT)
        {
            // The finger point, nudged by (-0.18, 0.2), is kept within MAX_DRAG of the sling point
            // in the same direction: a point 2 units left of the sling ends up 1.2 units left.
            Position = gesture.GetTouchToWordlPoint(-10);
            Position += new Vector2(-0.18f,0.2f);
            Vector2 offsetPosition = SlingShot.SlingPositionFromOrigin - Position;
            if (offsetPosition.magnitude > MAX_DRAG)
            {
                offsetPosition.Normalize();
                Position = SlingShot.SlingPositionFromOrigin - offsetPosition * MAX_DRAG;
            }
            TheTransform.position = Position + offset;
        }
    }

    void EasyTouch_On_DragStart (Gesture gesture)
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;
        }
        if ((gesture.pickObject == this.gameObject) && State == JanitorState.DRAGGING_SLINGSHOT)
        {
            StartAJGame.Instance.TheCamera.Target = null;
            AJSound.PlaySound(AJSoundTag.SlingshotPull01);
        }
    }

    void OnDisable()
    {
        EasyTouch.On_DragStart  -= EasyTouch_On_DragStart;
        EasyTouch.On_Drag       -= EasyTouch_On_Drag;
        EasyTouch.On_DragEnd    -= EasyTouch_On_DragEnd;
        EasyTouch.On_SimpleTap  -= EasyTouch_On_SimpleTap;
    }

    void OnDestroy()
    {
        // Runs whatever removed the object, including leaving the x bounds in ReactToState or
        // resting too long in OV_AfterImpact.
        DestroyJanitor();
    }

    public virtual void DestroyJanitor()
    {
        StartAJGame Game = StartAJGame.Instance;
        
        if (Game != null)
        {
            if (Game.TheCamera.Target != null)
            {
                if (StartAJGame.Instance.TheCamera.Target == this.transform)
                {
                    StartAJGame.Instance.TheCamera.Target       = TheSlingShot.transform;
                    StartAJGame.Instance.TheCamera.ChaseSpeed   = 0.01f;
                }
            }
        }

        for (int c = 0; c < 6; c++)
        {
            RuePool.Create(PoolTag.DeathParticle, TheTransform);
        }

        AllTheJanitors.Remove(this);
    }
    
    public override void OV_AdvanceOneStepTowardsSlingShot()
    {
        // Each step lowers SlingOrder by one; the janitor that reaches 0 jumps into the sling, the
        // others hop one SEPARATION right. From (0,0) to a sling at (3,0) the jump uses the middle
        // point (1.5, 3.6), since JUMP_HEIGHT 1.5 × 2.4 = 3.6.
        ElapsedTime = 0;
        SlingOrder--;
        if (SlingOrder == 0)
        {
            State       = JanitorState.JUMPING_TO_SLINGSHOT;
            TargetPosition  = SlingShot.SlingPositionFromOrigin;
            MidPoint    = StartPosition + new Vector2((TargetPosition.x - StartPosition.x)*0.5f, JUMP_HEIGHT * 2.4f);
        }
        else
        {
            AdvancingTowardsSlingShot = true;
            TargetPosition  = StartPosition + new Vector2(BaseJanitor.SEPARATION,0);
            MidPoint        = StartPosition + new Vector2(0.3f,BaseJanitor.JUMP_HEIGHT);
        }
    }

    public override void OV_OnCollisionWithSomething(Collision2D Collided)
    {
        if (Body == null)
        {
            return;
        }

        // Only the first collision once a Body exists switches to AFTER_IMPACT and runs the impact
        // hook; later ones go straight to damage.
        if (FirstImpact == false)
        {
            CameraControl.Instance.Target   = null;
            OnFirstImpact();
            FirstImpact     = true;
            State           = JanitorState.AFTER_IMPACT;
            StartAJGame.Instance.TheCamera.ChaseSpeed = 0.4f;
            
        }

        CollisionInformation info = Collided.gameObject.GetComponent<CollisionInformation>();
        if (info != null)
        {
            // Impact strength is the sum of both speeds times Damage, doubled for dynamite and
            // enemies: a blue janitor (Damage 6) at 3 hitting an enemy at 1 deals 4 × 6 × 2 = 48.
            float ownSpeed  = Body.velocity.magnitude;
            float otherSpeed= Collided.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude;
            
            ownSpeed += otherSpeed;

            if (ownSpeed > 0.1f)
            {
                switch (info.BODYTYPE) 
                {
                    case BodyType.ANYTHING:
                        break;
                    case BodyType.BLOCK:
                        info.DamageReceiver(ownSpeed * Damage);
                        break;
                    case BodyType.DYNAMITE:
                        info.DamageReceiver(ownSpeed * Damage * 2);
                        break;
                    case BodyType.ENEMY:
                        info.DamageReceiver(ownSpeed * Damage * 2);
                        break;
                    case BodyType.JANITOR:
                        break;
                }
            }
            else if ( (JanType == JanitorType.BLUE) && (info.BODYTYPE == BodyType.BLOCK) && (info.gameObject.GetComponent<BlocksData>().Mat == 2) )
            {
                Debug.Log("Dealing damage over time");
                info.DamageReceiver(6 * Time.deltaTime);
            }
        }
    }

    public virtual void OnFirstImpact()
    {
    }

    public override void OV_WaitingForSlingShot()
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;
        }
        // A queued janitor either completes a one-second hop forward and keeps where it landed, or
        // idles 1 to 3 seconds between bounces in place; a bounce in progress always finishes
        // first.
        if (AdvancingTowardsSlingShot)
        {
            if (AnimatingInPosition)
            {
                AnimateInPosition();
            }
            else
            {
                ElapsedTime += Time.deltaTime;
                RueMath.MultiPointInterpolation(ref Position,ElapsedTime,StartPosition,MidPoint,TargetPosition);
                TheTransform.position = Position;
                if (ElapsedTime >= 1)
                {
                    AdvancingTowardsSlingShot = false;
                    StartPosition = TheTransform.position;
                }
            }
        }
        else 
        {
            if (AnimatingInPosition)
            {
                AnimateInPosition();
            }
            else
            {
                WaitForAnimationTime -= Time.deltaTime;
                if (WaitForAnimationTime <= 0)
                {
                    AnimatingInPosition     = true;
                    WaitForAnimationTime    = 0.0f;
                }
            }
        }
    }

    void AnimateInPosition()
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;
        }
        WaitForAnimationTime += Time.deltaTime;
        // The bounce runs from StartPosition through the point one unit above it and back to
        // StartPosition.
        RueMath.MultiPointInterpolation(ref Position, WaitForAnimationTime,StartPosition,new Vector2(StartPosition.x, StartPosition.y + 1),StartPosition);
        TheTransform.position = Position;
        if (WaitForAnimationTime >= 1)
        {
            StartPosition           = TheTransform.position;
            WaitForAnimationTime    = Random.Range(1.0f,3.0f);
            AnimatingInPosition     = false;
        }
    }

    public override void OV_JumpingToSlingShot()
    {
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;
        }
        ElapsedTime += Time.deltaTime;
        // StartPosition already holds the offset that the line below adds.
        RueMath.MultiPointInterpolation(ref Position,ElapsedTime,StartPosition - offset,MidPoint,TargetPosition);
        TheTransform.position = Position + offset;

        // After one second of interpolation the janitor is registered with the slingshot and can
        // be dragged.
        if (ElapsedTime >= 1)
        {
            TheSlingShot.AddCurrentlyHolding(this);
            State = JanitorState.DRAGGING_SLINGSHOT;
        }
    }

    public override void OV_DraggingSlingshot()
    {
    }

    public override void OV_Flying()
    {
    }

    public override void OV_AfterImpact()
    {
        if (Manager == null)
        {
            return;
        }
        if (Manager.TheGameState == GameState.IN_OPTIONS)
        {
            return;
        }
        // Two seconds in a row below 0.65 units per second destroy the janitor, which runs
        // DestroyJanitor through OnDestroy.
        if (Body.velocity.magnitude <= 0.65f)
        {
            InactiveTime += Time.deltaTime;
            if (InactiveTime >= 2.0f)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            InactiveTime = 0;
        }
    }
}
