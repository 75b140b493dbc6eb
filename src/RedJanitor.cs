/*
 * Red janitor variant that leaves a particle trail while flying and plays randomly chosen voice
 * clips on launch, tap and first impact.
 */
using UnityEngine;
using System.Collections.Generic;
using P31;


public class RedJanitor : ExtendedBaseJanitor
{
	public float ParticleTime;

	public override void Setup(List<BaseJanitor>AllJanitors, int slingOrder, SlingShot TheSling, GamePlayManager manager)
	{
		base.Setup(AllJanitors, slingOrder, TheSling, manager);
		JanType = JanitorType.RED;
		ParticleTime = 0;
	}
	
	public override void OV_Flying()
	{
		// Accumulates frame time and emits one trail particle per 0.1 s; subtracting keeps the
		// remainder, so 0.13 s emits one particle and carries 0.03 s. Particles go into the
		// slingshot's ParticleStack so that CleanParticleStack can deactivate them.
		ParticleTime += Time.deltaTime;
		if(ParticleTime >= 0.1f)
		{
			TheSlingShot.ParticleStack.Add(RuePool.Create(PoolTag.Particle, TheTransform, new Vector3(0, -0.1f, 0)));
			ParticleTime -= 0.1f;
		}
	}

	public override void Tapped()
	{
		AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Special);
	}

	public override void OnFirstImpact()
	{
		// Picks one of five impact clips; the default branch plays the first clip for any other
		// value.
		int RandomNum = RueMath.RandomRange(0, 5);
		switch(RandomNum)
		{
		case(0):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Impact01);
			break;
		case(1):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Impact02);
			break;
		case(2):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Impact03);
			break;
		case(3):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Impact04);
			break;
		case(4):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Impact05);
			break;
		default:
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Impact01);
			break;

		}
	}

	public override void Slinged()
	{
		// Same pattern, with three launch clips.
		int RandomNum = RueMath.RandomRange(0, 3);
		switch(RandomNum)
		{
		case(0):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Launch01);
			break;
		case(1):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Launch02);
			break;
		case(2):
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Launch03);
			break;
		default:
			AJSound.PlaySound(AJSoundTag.RedJanitorVoice_Launch01);
			break;	
		}
	}
}
