/*
 * Builds and runs one of four filth enemies, chosen by an integer type: germ, dirt, king germ or
 * king dirt. Setup adds the sprite, animator, circle collider and rigidbody for that type. The
 * same type later sets the HP in OnEnabled, the death sound and score in OnDeath, and the hurt
 * sounds in OnGermCollision. Collision damage is worked out from velocities and passed to
 * CollInfo.DamageReceiver. When destroyed, the enemy removes itself from its owner's Germs list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class GermsData : BaseEnemy {

	/// <summary>
	/// Must be assigned before the object is destroyed, because OnDestroy dereferences it to drop
	/// this enemy from its Germs list.
	/// </summary>
	public LevelDataEntry Owner;

	public tk2dSprite Graphics;
    public tk2dSpriteAnimator Animator;
	/// <summary>
	/// Holds 0 to 3 as set by Setup; any other value gets no collider, body, HP assignment, sound
	/// or score from the switches below.
	/// </summary>
	public int EnemyType;

	public GermsData () {
	}

	/// <summary>
	/// Each call adds new components; the four cases differ only in the idle clip name, and all use
	/// the same collider and body settings.
	/// </summary>
	public void Setup(int Material){
		Graphics = gameObject.AddComponent<tk2dSprite>();
		Graphics.SetSprite(StartAJGame.Instance.Characters, 0);
		EnemyType = Material;
			switch(Material){
				case 0:
					tk2dSpriteAnimator.AddComponent(gameObject, StartAJGame.Instance.CharacterAnimations, StartAJGame.Instance.CharacterAnimations.GetClipIdByName("Germ_Idle") );
					var germCollider = gameObject.AddComponent<CircleCollider2D>();
					// Shrinks the starting radius of the newly added collider to three quarters
					// and offsets its centre down and to the right.
					germCollider.radius *= 0.75f;
					germCollider.center = new Vector2(.2f, -.25f);
					germCollider.sharedMaterial = StartAJGame.Instance.BlockMaterial;
					var germBody = gameObject.AddComponent<Rigidbody2D>();
					germBody.angularDrag = 0f;
					germBody.drag = 1;
					germBody.mass = 0.5f;
				break;
				case 1:
					tk2dSpriteAnimator.AddComponent(gameObject, StartAJGame.Instance.CharacterAnimations, StartAJGame.Instance.CharacterAnimations.GetClipIdByName("Dirt_Idle") );
					var dirtCollider = gameObject.AddComponent<CircleCollider2D>();
					dirtCollider.radius *= 0.75f;
					dirtCollider.center = new Vector2(.2f, -.25f);
					dirtCollider.sharedMaterial = StartAJGame.Instance.BlockMaterial;
					var dirtBody = gameObject.AddComponent<Rigidbody2D>();
					dirtBody.angularDrag = 0f;
					dirtBody.drag = 1;
					dirtBody.mass = 0.5f;
				break;
				case 2:
					tk2dSpriteAnimator.AddComponent(gameObject, StartAJGame.Instance.CharacterAnimations, StartAJGame.Instance.CharacterAnimations.GetClipIdByName("KingGerm_Idle") );
					var kingGermCollider = gameObject.AddComponent<CircleCollider2D>();
					kingGermCollider.radius *= 0.75f;
					kingGermCollider.center = new Vector2(.2f, -.25f);
					kingGermCollider.sharedMaterial = StartAJGame.Instance.BlockMaterial;
					var kingGermBody = gameObject.AddComponent<Rigidbody2D>();
					kingGermBody.angularDrag = 0f;
					kingGermBody.drag = 1;
					kingGermBody.mass = 0.5f;
				break;
				case 3:
					tk2dSpriteAnimator.AddComponent(gameObject, StartAJGame.Instance.CharacterAnimations, StartAJGame.Instance.CharacterAnimations.GetClipIdByName("KingDirt_Idle") );
					var kingDirtCollider = gameObject.AddComponent<CircleCollider2D>();
					kingDirtCollider.radius *= 0.75f;
					kingDirtCollider.center = new Vector2(.2f, -.25f);
					kingDirtCollider.sharedMaterial = StartAJGame.Instance.BlockMaterial;
					var kingDirtBody = gameObject.AddComponent<Rigidbody2D>();
					kingDirtBody.angularDrag = 0f;
					kingDirtBody.drag = 1;
					kingDirtBody.mass = 0.5f;
				break;
			}
	}

	void OnDestroy () {
		Owner.Germs.Remove (this);
	}

	/// <summary>
	/// Spawns six pooled death particles at this transform, plays a type-specific sound, and awards
	/// 500 points for the regular types or 1500 for the kings before the base death handling runs.
	/// </summary>
	public override void OnDeath () {
		var t = transform;
		for (int i = 0; i < 6; i++) {
			RuePool.Create(PoolTag.DeathParticle, t);
		}
		switch(EnemyType){
			case 0:
			AJSound.PlaySound(AJSoundTag.FilthVoice_Hurt04);
			GamePlayManager.GiveScore(500);
			break;
			case 1:
			AJSound.PlaySound(AJSoundTag.DustVoice_Hurt05);
			GamePlayManager.GiveScore(500);
			break;
			case 2:
			AJSound.PlaySound(AJSoundTag.FilthKingVoice_Hurt09);
			GamePlayManager.GiveScore(1500);
			break;
			case 3:
			AJSound.PlaySound(AJSoundTag.DustKing_Hurt03);
			GamePlayManager.GiveScore(1500);
			break;
		}
		base.OnDeath ();
	}

	/// <summary>
	/// Germ and dirt start with 18 HP and kings with 32; MaxHP copies the result so it matches the
	/// type.
	/// </summary>
	public override void OnEnabled () {
		switch(EnemyType){
			case 0:
			HP = 18f;
			break;
			case 1:
			HP = 18f;
			break;
			case 2:
			HP = 32f;
			break;
			case 3:
			HP = 32f;
			break;
		}
		MaxHP = HP;
	}

	public override void OnGermCollision (Collision2D collision) {
		// Collisions during the first tick are ignored, so they cause no damage and no sound.
		if (FirstTick) return;

		CollisionInformation Info = collision.gameObject.GetComponent<CollisionInformation>();
		if(Info != null){
			if(Info.BODYTYPE != BodyType.JANITOR){
				var OtherBody = Info.gameObject.GetComponent<Rigidbody2D>();
				// Force squares the other body's mass: speed 4 and mass 0.5 give momentum 2, then
				// 2 × 0.5 = 1, plus this body's speed of, say, 1, for a force of 2.
				var Momentum = OtherBody.velocity.magnitude * OtherBody.mass;
				var MyMomentum = Body.velocity.magnitude;
				var Force = (Momentum * OtherBody.mass) + MyMomentum;
				CollInfo.DamageReceiver(Force);
				// Only hits with a force above 3 play a hurt sound; the damage is applied either
				// way.
				if(Force > 3){
				switch(EnemyType){
					case 0:
						GermHurtSounds();
					break;
					case 1:
						DirtHurtSounds();
					break;
					case 2:
						KingGermHurtSounds();
					break;
					case 3:
						KingDirtHurtSounds();
					break;
				}
				}
			}else {
				// A janitor always deals a flat 100, more than the 18 or 32 HP set in OnEnabled.
				CollInfo.DamageReceiver(100);
				switch(EnemyType){
					case 0:
						GermHurtSounds();
					break;
					case 1:
						DirtHurtSounds();
					break;
					case 2:
						KingGermHurtSounds();
					break;
					case 3:
						KingDirtHurtSounds();
					break;
				}
			}
		} else {
			// When the other object has no CollisionInformation, damage depends only on this
			// enemy's own speed: moving at 2, it takes 30.
			var MyMomentum = Body.velocity.magnitude;
			var Force = MyMomentum * 15;
			CollInfo.DamageReceiver(Force);
		}
	}

	void DirtHurtSounds(){
		// The default case plays the first clip for any value outside 0 to 2, so one of the three
		// clips always plays.
		var i = RueMath.RandomRange(0, 3);
		switch(i){
			case 0:
				AJSound.PlaySound(AJSoundTag.DustVoice_Hurt01);
			break;
			case 1:
				AJSound.PlaySound(AJSoundTag.DustVoice_Hurt02);
			break;
			case 2:
				AJSound.PlaySound(AJSoundTag.DustVoice_Hurt03);
			break;
			default:
				AJSound.PlaySound(AJSoundTag.DustVoice_Hurt01);
			break;
		}
	}

	void GermHurtSounds(){
		var i = RueMath.RandomRange(0, 3);
		switch(i){
			case 0:
				AJSound.PlaySound(AJSoundTag.FilthVoice_Hurt01);
			break;
			case 1:
				AJSound.PlaySound(AJSoundTag.FilthVoice_Hurt02);
			break;
			case 2:
				AJSound.PlaySound(AJSoundTag.FilthVoice_Hurt03);
			break;
			default:
				AJSound.PlaySound(AJSoundTag.FilthVoice_Hurt01);
			break;
		}
	}
	void KingDirtHurtSounds(){
		var i = RueMath.RandomRange(0, 3);
		switch(i){
			case 0:
				AJSound.PlaySound(AJSoundTag.DustKing_Hurt01);
				break;
			case 1:
				AJSound.PlaySound(AJSoundTag.DustKing_Hurt02);
				break;
			case 2:
				AJSound.PlaySound(AJSoundTag.DustKing_Hurt03);
				break;
			default:
				AJSound.PlaySound(AJSoundTag.DustKing_Hurt01);
				break;
		}
	}
	
	void KingGermHurtSounds(){
		var i = RueMath.RandomRange(0, 3);
		switch(i){
			case 0:
				AJSound.PlaySound(AJSoundTag.FilthKingVoice_Hurt01);
				break;
			case 1:
				AJSound.PlaySound(AJSoundTag.FilthKingVoice_Hurt02);
				break;
			case 2:
				AJSound.PlaySound(AJSoundTag.FilthKingVoice_Hurt03);
				break;
			default:
				AJSound.PlaySound(AJSoundTag.FilthKingVoice_Hurt01);
				break;
		}
	}
}
