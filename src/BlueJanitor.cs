/*
 * A blue janitor that splits into two clones flying off to either side of its path when tapped in
 * flight while the game awaits input. Launch and impact each play one of several randomly chosen
 * voice clips, and while flying it adds a pooled particle every 0.1 seconds to the slingshot's
 * particle list. Clones are assembled here rather than through Setup and cannot split again.
 */
using UnityEngine;

public class BlueJanitor : ExtendedBaseJanitor 
{
    public bool     Split;
    public bool     IsClone;
    public float    ParticleTime;

    public override void Setup(System.Collections.Generic.List<BaseJanitor> AllJanitors, int slingOrder, SlingShot TheSling, GamePlayManager manager)
    {
        base.Setup(AllJanitors, slingOrder, TheSling, manager);
        JanType         = JanitorType.BLUE;
        IsClone         = false;
        Split           = false;
        ParticleTime    = 0;
	}

    public override void Tapped()
    {
        // Split stops the original from splitting twice and IsClone stops clones from splitting at
        // all, so one tap adds at most two janitors.
        if ( (Split == false) && (IsClone == false) && (Manager.TheGameState == GameState.AWAITING_INPUT) )
        {
            AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Special);
            Split       = true;
            SplitJanitor();
        }
    }

    public override void Slinged()
    {
        // Values 0 to 2 map to the three launch clips; any other value falls back to the first
        // clip.
        int whichSound = RueMath.RandomRange(0,3);
        switch (whichSound)
        {
            case 0: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Launch01);
                break;
            case 1: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Launch02);
                break;
            case 2: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Launch03);
                break;
            default: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Launch01);
                break;
        }
    }

    public override void OnFirstImpact()
    {
        int whichSound = RueMath.RandomRange(0,5);
        switch (whichSound)
        {
            case 0: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Impact01);
                break;
            case 1: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Impact02);
                break;
            case 2: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Impact03);
                break;
            case 3: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Impact04);
                break;
            case 4: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Impact05);
                break;
            default: AJSound.PlaySound(AJSoundTag.BlueJanitorVoice_Impact01);
                break;
        }
    }

    public override void DestroyJanitor()
    {
        // Only the original hands the camera back to the slingshot at a slow chase speed when the
        // camera was following it; clones just leave the janitor list. Unlike the base version, no
        // death particles are spawned.
        if (IsClone == false)
        {
            StartAJGame Game = StartAJGame.Instance;
            if (Game != null)
            {
                if (Game.TheCamera.Target != null)
                {
                    if (StartAJGame.Instance.TheCamera.Target == this.transform)
                    {
                        StartAJGame.Instance.TheCamera.Target = TheSlingShot.transform;
                        StartAJGame.Instance.TheCamera.ChaseSpeed = 0.01f;
                    }
                }
            }
        }
        AllTheJanitors.Remove(this);
    }

    public override void OV_Flying()
    {
        ParticleTime += Time.deltaTime;
        // Subtracting 0.1 instead of resetting keeps the leftover time, so a 0.25 second frame
        // emits one particle and carries 0.15 into the next frame.
        if (ParticleTime >= 0.1f)
        {
            TheSlingShot.ParticleStack.Add(RuePool.Create(PoolTag.Particle,TheTransform,new Vector3(0,-0.1f,0)));
            ParticleTime -= 0.1f;
        }
    }


    void SplitJanitor()
    {
        // The two side directions are the flight direction turned a quarter turn each way: flying
        // along (1,0) gives Perpendicular (0,1) and NegativePerpendicular (0,-1).
        Vector3 NormalisedVelocity  = Body.velocity.normalized;
        Vector3 Perpendicular       = new Vector3(-NormalisedVelocity.y,NormalisedVelocity.x,0);
        Vector3 NegativePerpendicular = new Vector3(NormalisedVelocity.y,-NormalisedVelocity.x,0);

        for (int c = 0; c < 2; c++)
        {
            GameObject  ObjectJanitor = new GameObject("BlueJanitor");
            ObjectJanitor.transform.parent = transform.parent;
            // The clone's components and fields are set directly instead of through Setup, so it
            // has no touch-event subscriptions and starts straight in the FLYING state.
            ObjectJanitor.AddComponent<tk2dSprite>().SetSprite(StartAJGame.Instance.Characters,"blue_janitor_blink_01");
            int clipId = StartAJGame.Instance.CharacterAnimations.GetClipIdByName("BlueJanitor_Idle");
            tk2dSpriteAnimator.AddComponent(ObjectJanitor,StartAJGame.Instance.CharacterAnimations,clipId);
            ObjectJanitor.AddComponent<CircleCollider2D>().radius *= 0.75f;
            BlueJanitor Jan     = ObjectJanitor.AddComponent<BlueJanitor>();
            Jan.TheSlingShot    = TheSlingShot;
            Jan.Manager         = Manager;
            AllTheJanitors.Add(Jan);
            Jan.AllTheJanitors  = AllTheJanitors;
            Jan.State           = JanitorState.FLYING;
            Jan.IsClone         = true;
            Jan.Info            = ObjectJanitor.AddComponent<CollisionInformation>(); 
            Jan.Info.BODYTYPE   = BodyType.JANITOR;
            ObjectJanitor.layer = LayerMask.NameToLayer("Janitors");
            Jan.Damage          = 2;
            ObjectJanitor.GetComponent<tk2dSprite>().SortingOrder = 4;
            Jan.TheTransform    = ObjectJanitor.transform;
            Jan.FirstImpact     = false;
            if (c == 1)
            {
                // Each clone starts half a unit to one side and keeps the parent's velocity plus
                // half a unit per second sideways, with gravityScale 0.5; for a parent moving at
                // (6,0), this clone moves at (6,0.5).
                Jan.TheTransform.position   = TheTransform.position + Perpendicular* 0.5f;
                Jan.Body                    = ObjectJanitor.AddComponent<Rigidbody2D>();
                Jan.Body.velocity           = Body.velocity + new Vector2(Perpendicular.x*0.5f,Perpendicular.y*0.5f) * 1.0f;
                Jan.Body.gravityScale       = 0.5f;


            }
            else
            {
                Jan.TheTransform.position   = TheTransform.position + NegativePerpendicular * 0.5f;
                Jan.Body                    = ObjectJanitor.AddComponent<Rigidbody2D>();
                Jan.Body.velocity           = Body.velocity + new Vector2(NegativePerpendicular.x*0.5f,NegativePerpendicular.y*0.5f) * 1.0f;
                Jan.Body.gravityScale       = 0.5f;
            }
        }
    }
}
