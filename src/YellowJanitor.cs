/*
 * Yellow janitor variant with a blitz. Tapping it while input is awaited gives it a huge mass and
 * a fixed speed, and its next collision cuts the mass and ends the blitz. It leaves a trail like
 * other janitors, spawns a blitz particle every frame during the blitz, and plays random voice
 * clips.
 */
using UnityEngine;
using System.Collections.Generic;
using P31;

public class YellowJanitor : ExtendedBaseJanitor {

	private bool Blitz;
	public float ParticleTime;

	public override void Setup(List<BaseJanitor>AllJanitors, int slingOrder, SlingShot TheSling, GamePlayManager manager)
	{
		base.Setup(AllJanitors, slingOrder, TheSling, manager);
		Blitz = false;
		JanType = JanitorType.YELLOW;
		// Gives its collider the shared JanitorsSolidMaterial.
		gameObject.GetComponent<Collider2D>().sharedMaterial = StartAJGame.Instance.JanitorsSolidMaterial;
		ParticleTime = 0;
	}

	public override void OV_Flying()
	{
		ParticleTime += Time.deltaTime;
		if(ParticleTime >= 0.1f)
		{
			TheSlingShot.ParticleStack.Add(RuePool.Create(PoolTag.Particle, TheTransform, new Vector3(0, -0.1f, 0)));
			ParticleTime -= 0.1f;
		}
		if(Blitz)
		{
			RuePool.Create(PoolTag.Blitzparticle, TheTransform);
		}
	}

	public override void OV_OnCollisionWithSomething(Collision2D Collided)
	{
		// A null Body also returns before the base collision handling.
		if (Body == null)
		{
			return;
		}
		if(Blitz)
		{
			// Undoes the heavy blitz mass on the first contact, 10000 becomes 10, so later
			// collisions no longer push like the blitz.
			Body.mass *= 0.001f;
			Blitz = false;
		}
		base.OV_OnCollisionWithSomething(Collided);
	}


	public override void Tapped()
	{
		if(!Blitz && Manager.TheGameState == GameState.AWAITING_INPUT)
		{
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Special);
			Body.mass = 10000;
			// Keeps the direction but fixes the speed at 12; for example, velocity (3, 4) becomes
			// (7.2, 9.6).
			Body.velocity = Body.velocity.normalized * 12f;
			Blitz = true;
		}
	}



	public override void OnFirstImpact()
	{
		// One of four impact clips; the default plays the first clip for any other value.
		int RandomNum = RueMath.RandomRange(0, 4);
		switch(RandomNum)
		{
		case(0):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Impact01);
			break;
		case(1):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Impact02);
			break;
		case(2):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Impact03);
			break;
		case(3):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Impact04);
			break;
		default:
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Impact01);
			break;
			
		}
	}
	
	public override void Slinged()
	{
		int RandomNum = RueMath.RandomRange(0, 3);
		switch(RandomNum)
		{
		case(0):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Launch01);
			break;
		case(1):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Launch02);
			break;
		case(2):
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Launch03);
			break;
		default:
			AJSound.PlaySound(AJSoundTag.YellowJanitorVoice_Launch01);
			break;	
		}
	}
}
