/*
 * Builds and animates the slingshot. Enabling it creates front and back sprites, two bands of 16
 * pooled rubber pieces and a holder; disabling it tears them down. While a janitor is held, each
 * frame lays the pieces along lines from fixed start points to the janitor. Letting go hides the
 * bands and holder and clears the trail particles that janitors add to ParticleStack. Visibility
 * is carried by sprite color, not by active state.
 */
using UnityEngine;
using System.Collections.Generic;
using P31;

public class SlingShot : MonoBehaviour 
{
	
	public static Vector2 SlingPositionFromOrigin = new Vector2(-6.96f, -2f);
	public static Vector2 BotStartPointFromOrigin = new Vector2(0.16f, -0.24f);
	public static Vector2 TopStartPointFromOrigin = new Vector2(0.34f, -0.24f);
	private static int RubberPiecesCount = 16;
	public tk2dSprite SpriteFront;
	public tk2dSprite SpriteBack;
	public List<BaseJanitor>Janitors;
	public BaseJanitor CurrentlyHolding;
	public tk2dSpriteCollectionData Data;
	public List<tk2dSprite> RubberBandsPiecesTop;
	public List<tk2dSprite> RubberBandsPiecesBot;
	public tk2dSprite Holder;
	public GameObject Front;
	public GameObject Back;
	public List<GameObject> ParticleStack;

	void OnEnable()
	{
		ParticleStack = new List<GameObject>();
		Data = StartAJGame.Instance.Scenery;
		Transform MyPos = transform;

		Front = new GameObject("Front");
		Back = new GameObject("Back");
		Front.transform.parent = MyPos;
		Back.transform.parent = MyPos;
		SpriteFront = Front.AddComponent<tk2dSprite>();
		// The sorting orders layer the sprites: back rubber and bottom pieces at 3, front rubber
		// at 5 and top pieces at 6 above it.
		SpriteFront.SortingOrder = 5;
		SpriteFront.SetSprite(Data, "slingshot_front_rubber_240_160");
		SpriteBack = Back.AddComponent<tk2dSprite>();
		SpriteBack.SortingOrder = 3;
		SpriteBack.SetSprite(Data, "slingshot_back_rubber_240_160");
		
		transform.position = SlingPositionFromOrigin;
		// The final position is (-6.70, -2.83); the band start points below use
		// SlingPositionFromOrigin without this offset.
		transform.position += new Vector3(.26f, -.83f, 0);




		// The lists are appended to, so OnDisable clears them to let the next enable start again
		// from index 0.
		for(int i = 0; i < RubberPiecesCount; i ++)
		{
			tk2dSprite TopRB = RuePool.Create(PoolTag.RubberBandPiece).GetComponent<tk2dSprite>();
			tk2dSprite BotRB = RuePool.Create(PoolTag.RubberBandPiece).GetComponent<tk2dSprite>();
			
			RubberBandsPiecesTop.Add(TopRB);
			TopRB.SortingOrder = 6;
			TopRB.scale = new Vector3(0.5f, 0.5f, 1);
			
			RubberBandsPiecesBot.Add(BotRB);
			BotRB.SortingOrder = 3;
			BotRB.scale = new Vector3(0.5f, 0.5f, 1);
		}
		
		Holder = RuePool.Create(PoolTag.Holder).GetComponent<tk2dSprite>();

		// With nothing held, this call makes every piece transparent.
		FixRubberBandPiecesPosition();
	}
	
	void OnDisable()
	{
		// Skips teardown when the first top piece is null, since Unity reports destroyed objects
		// as null.
		if(RubberBandsPiecesTop[0] == null)
		{
			return;
		}

		Holder.gameObject.SetActive(false);
		Destroy(Front);
		Destroy(Back);
		for(int i = 0; i < RubberPiecesCount; i ++)
		{
			RubberBandsPiecesTop[i].gameObject.SetActive(false);
			RubberBandsPiecesBot[i].gameObject.SetActive(false);
		}
		
		RubberBandsPiecesTop.Clear();
		RubberBandsPiecesBot.Clear();
		CleanParticleStack();
	}
	
	public void AddCurrentlyHolding(BaseJanitor Janitor)
	{
		CurrentlyHolding = Janitor;
	}

	public void CleanParticleStack()
	{
		// Null before the first OnEnable, since the list is created there.
		if(ParticleStack != null)
		{
			int Size = ParticleStack.Count;

			for(int i = 0; i < Size; i ++)
			{
				ParticleStack[i].SetActive(false);
			}
			ParticleStack.Clear();
		}
	}
	
	public void LetGoOfHolding()
	{
		CurrentlyHolding = null;
		for(int i = 0; i < RubberPiecesCount; i ++)
		{
			RubberBandsPiecesBot[i].color = Color.clear;
			RubberBandsPiecesTop[i].color = Color.clear;
		}
		CleanParticleStack();
		Holder.color = Color.clear;
	}
	
	void Update()
	{
		if(CurrentlyHolding != null) 
		{
			FixRubberBandPiecesPosition();
		}
	}
	
	void FixTransparency()
	{
		for(int i = 0; i < RubberPiecesCount; i ++)
		{
			RubberBandsPiecesBot[i].color = Color.white;
			RubberBandsPiecesTop[i].color = Color.white;
		}
		Holder.color = Color.white;
	}

	void FixRubberBandPiecesPosition()
	{
		if(CurrentlyHolding != null)
		{
			// A transparent first bottom piece means the bands were hidden earlier, so every piece
			// and the holder are shown again.
			if(RubberBandsPiecesBot[0].color.a == 0)
			{
				FixTransparency();
			}

			// In world space, the bottom start is (-6.80, -2.24) and the top start is (-6.62,
			// -2.24).
			Vector2 BotStartPoint = BotStartPointFromOrigin + SlingPositionFromOrigin;
			Vector2 HoldingPoint = CurrentlyHolding.Position + new Vector2(0.25f, -0.25f);
			Vector2 TopStartPoint = TopStartPointFromOrigin + SlingPositionFromOrigin;
			//Bottom Piece rotation settings
			Vector3 BotDifference = BotStartPoint - HoldingPoint;
			BotDifference.Normalize();
			// Normalizing leaves y/x unchanged, so the angle depends only on the slope; after
			// conversion, Atan gives -90 to 90 degrees.
			float BotAngle = Mathf.Atan(BotDifference.y / BotDifference.x);
			
			//Top Piece Rotation Settings
			Vector3 TopDifference = TopStartPoint - HoldingPoint;
			TopDifference.Normalize();
			float TopAngle = Mathf.Atan(TopDifference.y / TopDifference.x);
			for(int i = 0; i < RubberPiecesCount; i ++)
			{
				Transform Current = RubberBandsPiecesBot[i].transform;
				// Piece i sits at fraction (i + 1)/16 of the way, so piece 0 is one sixteenth from
				// the start and piece 15 lands on the holding point; the top band ends 0.2 left of
				// that point.
				Current.position = RueMath.Lerp(BotStartPoint, HoldingPoint, 1.0f/RubberPiecesCount * (i + 1));
				Current.rotation = Quaternion.Euler(new Vector3(0, 0, BotAngle * 180 / Mathf.PI));
				Current = RubberBandsPiecesTop[i].transform;
				Current.position = RueMath.Lerp(TopStartPoint,  HoldingPoint - new Vector2(0.2f, 0), 1.0f/RubberPiecesCount * (i + 1));
				Current.rotation = Quaternion.Euler(new Vector3(0, 0, TopAngle * 180 / Mathf.PI));
			}
			Holder.transform.position = HoldingPoint - new Vector2(0.1f, 0);
		}
		else
		{
			for(int i = 0; i < RubberPiecesCount; i ++)
			{
				RubberBandsPiecesBot[i].color = Color.clear;
				RubberBandsPiecesTop[i].color = Color.clear;
			}
		}
	}
}
