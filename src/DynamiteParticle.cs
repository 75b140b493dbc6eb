/*
 * A pooled spark that on each enable picks a random speed, a direction in the xy plane, a lifetime
 * and a sprite, then spins and drifts each frame, fades with its remaining lifetime and
 * deactivates itself when that runs out.
 */
using UnityEngine;

public class DynamiteParticle : MonoBehaviour 
{
    public tk2dSprite   Sprite;
    public float        AliveTime;
    public Vector3      RandomDirection;
    public Transform    TheTransform;
    public float        Speed;

    void OnEnable()
    {
        Speed           = RueMath.RandomRange(3f,6f);
        RandomDirection = RueMath.RandomVector3(-1,1);
        RandomDirection.z= 0;
        AliveTime       = RueMath.RandomRange(0.7f,1.2f);
        // Values 0 to 4 pick one of five sprites; any other value leaves the sprite from the
        // previous use.
        int whichImage  = RueMath.RandomRange(0,4); 
        Sprite.color    = Color.white;
        switch (whichImage)
        {
            case 0: Sprite.SetSprite("ClickParticles/0");
                break;
            case 1: Sprite.SetSprite("ClickParticles/2");
                break;
            case 2: Sprite.SetSprite("ClickParticles/3");
                break;
            case 3: Sprite.SetSprite("ClickParticles/4");
                break;
            case 4: Sprite.SetSprite("ClickParticles/6");
                break;
        }
    }

    void Update()
    {
        AliveTime -= Time.deltaTime;

        TheTransform.Rotate(new Vector3(0,0,180 * Time.deltaTime));
        TheTransform.position += RandomDirection * Speed * Time.deltaTime;
        Sprite.color = new Color(255,255,255,AliveTime);
        if (AliveTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
