/*
 * A green janitor that spins in flight and, when tapped once in flight while the game awaits
 * input, turns back like a boomerang. Tapped stores three times the reversed velocity and triples
 * the mass; Update then adds 0.85 of that stored vector per second to the velocity, and in
 * boomerang mode each collision callback divides the mass by 1000 before the shared damage
 * handling. It also drops a particle every 0.1 seconds in flight and plays random voice clips.
 */
using UnityEngine;

public class GreenJanitor : ExtendedBaseJanitor 
{
    bool    boomer;
    bool    horizontalOrVertical;
    public float            ParticleTime;
    float   rotation;
    Vector2 reverseVelocity;

    public override void Setup(System.Collections.Generic.List<BaseJanitor> AllJanitors, int slingOrder, SlingShot TheSling, GamePlayManager manager)
    {
        base.Setup(AllJanitors,slingOrder,TheSling, manager);
        boomer      = false;
        JanType     = JanitorType.GREEN;
        gameObject.GetComponent<Collider2D>().sharedMaterial = StartAJGame.Instance.JanitorMaterial;
        ParticleTime = 0;
    }

    public override void OV_Flying()
    {
        ParticleTime += Time.deltaTime;
        if (ParticleTime >= 0.1f)
        {
            TheSlingShot.ParticleStack.Add(RuePool.Create(PoolTag.Particle,TheTransform,new Vector3(0,-0.1f,0)));
            ParticleTime -= 0.1f;
        }
    }

    public override void OV_OnCollisionWithSomething(Collision2D Collided)
    {
        if (Body == null)
        {
            return;
        }
        if (boomer == true)
        {
            // Applied on both enter and stay callbacks, so the mass keeps shrinking for every
            // contact frame.
            Body.mass *= 0.001f;
        }
        base.OV_OnCollisionWithSomething(Collided);
    }

    public override void Tapped()
    {
        if ((boomer == false) && (Manager.TheGameState == GameState.AWAITING_INPUT))
        {
            boomer = true;
            AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Special);
            AJSound.PlaySound(AJSoundTag.ActiveJanitor_Boomerang);
            // For a janitor flying at (4,1), reverseVelocity is (-12,-3), so Update adds
            // (-10.2,-2.55) per second to its velocity.
            reverseVelocity = new Vector2(Body.velocity.x * 3 * -1, Body.velocity.y * 3 * -1);
            rotation        = 0;
            Body.mass       *= 3;
        }
    }

    public override void OnFirstImpact()
    {
        int whichSound = RueMath.RandomRange(0,4);
        switch (whichSound)
        {
            case 0: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Impact01);
                break;
            case 1: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Impact02);
                break;
            case 2: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Impact03);
                break;
            case 3: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Impact04);
                break;
            default: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Impact01);
                break;
        }
    }

    public override void Slinged()
    {
        int whichSound = RueMath.RandomRange(0,3);
        switch (whichSound)
        {
            case 0: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Launch01);
                break;
            case 1: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Launch02);
                break;
            case 2: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Launch03);
                break;
            default: AJSound.PlaySound(AJSoundTag.GreenJanitorVoice_Launch01);
                break;
        }
    }

    void Update()
    {
        if (State == JanitorState.FLYING)
        {
            if ( Manager.TheGameState == GameState.AWAITING_INPUT)
            {
                // rotation is a per-frame angle that keeps growing, so the spin speeds up; in
                // boomerang mode the added 10 per second outweighs the 5 taken away, turning the
                // spin the other way over time.
                rotation -= 5 * Time.deltaTime;
                transform.Rotate(new Vector3(0,0,rotation));
                if (boomer == true)
                {
                    rotation += 10 * Time.deltaTime;
                    transform.Rotate(new Vector3(0,0,rotation));
                    Body.velocity += new Vector2(reverseVelocity.x * 0.85f * Time.deltaTime, reverseVelocity.y * 0.85f * Time.deltaTime);
                }
            }
        }
    }
}
