/*
 * Gives each level block its sprites, physics body, hit points, score and destruction. Setup picks
 * three damage-stage sprites from a material code and a size in grid cells, adds the collider and
 * rigidbody, and stores material and size. OnEnable relies on Setup having run first, since it
 * fetches the Rigidbody2D and tk2dSprite Setup adds and derives HP, mass and score rate from the
 * stored values. Collisions push damage through the CollisionInformation delegate into TakeDamage.
 * BlockUpdate, invoked from outside, turns the remaining HP into sprite changes, score and, at
 * zero HP or off screen, destruction.
 */
using UnityEngine;

public class BlocksData : MonoBehaviour
{
	/// <summary>
	/// Level entry this block belongs to; OnDestroy removes the block from its Blocks list, and
	/// dynamite explosion particles are parented under its transform.
	/// </summary>
	public LevelDataEntry Owner ;
	public CollisionInformation Info ;
	public Rigidbody2D Body ;
	/// <summary>
	/// Seconds left during which BlockUpdate keeps restoring HP to MaxHP; OnEnable sets it to 0.5.
	/// </summary>
	public float InvulnerableTime ;
	/// <summary>
	/// Read by OnEnable, so it must be set before the block is enabled; BlockUpdate then pins the
	/// block in place every call.
	/// </summary>
	public bool Unmovable = false ;
	/// <summary>
	/// Captured in OnEnable only for unmovable blocks; BlockUpdate moves the block back here each
	/// call.
	/// </summary>
	private Vector2 OriginalPos = Vector2.zero ;
	/// <summary>
	/// Sprite IDs for the three damage stages: Max above 75% of MaxHP, Mid above 25%, Low at or
	/// below 25%.
	/// </summary>
	public int Max_ID ;
	public int Mid_ID ;
	public int Low_ID ;
	public tk2dSprite Graphics ;
	public float HP, MaxHP ;
	/// <summary>
	/// Set by OnEnable so that until the first BlockUpdate call, collisions deal no damage; that
	/// first call then restores HP to MaxHP.
	/// </summary>
	public bool FirstTick = false ;
	
	//Base Data
	public int Mat ;
	/// <summary>
	/// Size in grid cells; sprite names use 80 units per cell, so width 2 and height 3 select the
	/// 160_240 sprites.
	/// </summary>
	public int width, height ;
	/// <summary>
	/// Points per grid cell, set per material in OnEnable; every award is width * height *
	/// ScoreRate.
	/// </summary>
	public int ScoreRate = 0 ;
	
	/// <summary>
	/// Cached transform whose position BlockUpdate checks against the play area bounds.
	/// </summary>
	public Transform Position ;
	public Vector3 LastPosition ;
	public Quaternion LastRotation ;
	
	/// <summary>
	/// Material 0 to 4 selects the metal, wood, glass, dynamite or earth sprite family. Width must
	/// be 1 (heights 1 to 8) or 2 (heights 2 to 8). Any other combination matches no case and
	/// leaves the three IDs at their previous values, which are 0 on a fresh component.
	/// </summary>
	public void Setup(int Material, int width, int height)
	{
		Graphics = gameObject.AddComponent<tk2dSprite>() ;
		Graphics.SetSprite(StartAJGame.Instance.Blocks, 0) ;
		
		switch(Material)
		{
		case 0:
			switch(width)
			{
			case 1:
				switch (height)
				{
				case 1:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_80") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_80") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_80") ;
					break ;
				}
				case 2:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_160") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_160") ;
					break ;
				}
				case 3:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_240") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_240") ;
					break ;
				}
				case 4:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_320") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_320") ;
					break ;
				}
				case 5:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_400") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_400") ;
					break ;
				}
				case 6:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_480") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_480") ;
					break ;
				}
				case 7:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_560") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_560") ;
					break ;
				}
				case 8:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_80_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_80_640") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_80_640") ;
					break ;
				}
				}
				break ;
			case 2:
				switch (height)
				{
				case 2:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_160") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_160") ;
					break ;
				}
				case 3:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_240") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_240") ;
					break ;
				}
				case 4:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_320") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_320") ;
					break ;
				}
				case 5:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_400") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_400") ;
					break ;
				}
				case 6:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_480") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_480") ;
					break ;
				}
				case 7:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_560") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_560") ;
					break ;
				}
				case 8:
				{
					Max_ID = Graphics.GetSpriteIdByName("metal100_160_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("metal75_160_640") ;
					Low_ID = Graphics.GetSpriteIdByName("metal25_160_640") ;
					break ;
				}
				}
				break ;
			}
			break ;
		case 1:
			switch(width)
			{
			case 1:
			switch (height)
			{
			case 1:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_80") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_80") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_80") ;
				break ;
			}
			case 2:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_160") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_160") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_160") ;
				break ;
			}
			case 3:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_240") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_240") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_240") ;
				break ;
			}
			case 4:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_320") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_320") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_320") ;
				break ;
			}
			case 5:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_400") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_400") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_400") ;
				break ;
			}
			case 6:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_480") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_480") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_480") ;
				break ;
			}
			case 7:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_560") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_560") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_560") ;
				break ;
			}
			case 8:
			{
				Max_ID = Graphics.GetSpriteIdByName("wood100_80_640") ;
				Mid_ID = Graphics.GetSpriteIdByName("wood75_80_640") ;
				Low_ID = Graphics.GetSpriteIdByName("wood25_80_640") ;
				break ;
			}
			}
				break ;
			case 2:
				switch (height)
				{
				case 2:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_160") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_160") ;
					break ;
				}
				case 3:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_240") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_240") ;
					break ;
				}
				case 4:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_320") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_320") ;
					break ;
				}
				case 5:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_400") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_400") ;
					break ;
				}
				case 6:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_480") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_480") ;
					break ;
				}
				case 7:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_560") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_560") ;
					break ;
				}
				case 8:
				{
					Max_ID = Graphics.GetSpriteIdByName("wood100_160_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("wood75_160_640") ;
					Low_ID = Graphics.GetSpriteIdByName("wood25_160_640") ;
					break ;
				}
				}
				break ;
			}
			break ;
		case 2:
			switch (width)
			{
			case 1:
				switch (height)
				{
				case 1:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_80") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_80") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_80") ;
					break ;
				}
				case 2:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_160") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_160") ;
					break ;
				}
				case 3:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_240") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_240") ;
					break ;
				}
				case 4:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_320") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_320") ;
					break ;
				}
				case 5:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_400") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_400") ;
					break ;
				}
				case 6:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_480") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_480") ;
					break ;
				}
				case 7:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_560") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_560") ;
					break ;
				}
				case 8:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_80_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_80_640") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_80_640") ;
					break ;
				}
				}
				break ;
			case 2:
				switch (height)
				{
				case 2:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_160") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_160") ;
					break ;
				}
				case 3:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_240") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_240") ;
					break ;
				}
				case 4:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_320") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_320") ;
					break ;
				}
				case 5:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_400") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_400") ;
					break ;
				}
				case 6:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_480") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_480") ;
					break ;
				}
				case 7:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_560") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_560") ;
					break ;
				}
				case 8:
				{
					Max_ID = Graphics.GetSpriteIdByName("glass100_160_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("glass75_160_640") ;
					Low_ID = Graphics.GetSpriteIdByName("glass25_160_640") ;
					break ;
				}
				}
				break ;
			}
			break ;
		// Dynamite ignores width and height and always uses the 160_160 sprites.
		case 3:
			Max_ID = Graphics.GetSpriteIdByName("dynamite100_160_160") ;
			Mid_ID = Graphics.GetSpriteIdByName("dynamite75_160_160") ;
			Low_ID = Graphics.GetSpriteIdByName("dynamite25_160_160") ;
			break ;
		// Earth assigns the same sprite to all three stages, so its look never changes with
		// damage. BlockUpdate's stage checks then never find a different sprite, and earth never
		// earns score for reaching a new stage.
		case 4:
			switch(width)
			{
			case 1:
				switch(height)
				{
				case 1:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_80") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_80") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_80") ;
					break ;
				case 2:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_160") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_160") ;
					break ;
				case 3:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_240") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_240") ;
					break ;
				case 4:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_320") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_320") ;
					break ;
				case 5:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_400") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_400") ;
					break ;
				case 6:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_480") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_480") ;
					break ;
				case 7:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_560") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_560") ;
					break ;
				case 8:
					Max_ID = Graphics.GetSpriteIdByName("earth100_80_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_80_640") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_80_640") ;
					break ;
				}
				break ;
			case 2:
				switch(height)
				{
				case 2:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_160") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_160") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_160") ;
					break ;
				case 3:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_240") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_240") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_240") ;
					break ;
				case 4:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_320") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_320") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_320") ;
					break ;
				case 5:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_400") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_400") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_400") ;
					break ;
				case 6:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_480") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_480") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_480") ;
					break ;
				case 7:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_560") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_560") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_560") ;
					break ;
				case 8:
					Max_ID = Graphics.GetSpriteIdByName("earth100_160_640") ;
					Mid_ID = Graphics.GetSpriteIdByName("earth100_160_640") ;
					Low_ID = Graphics.GetSpriteIdByName("earth100_160_640") ;
					break ;
				}
				break ;
			}
			break ;
		}
		
		// Starts at the full-health stage; BlockUpdate swaps stages later as HP falls.
		Graphics.SetSprite(Max_ID) ;
		
		// The collider is added before the rigidbody, and the following lines fetch it again to
		// reach its attached body.
		gameObject.AddComponent<BoxCollider2D>() ;
		gameObject.AddComponent<Rigidbody2D>() ;
		gameObject.GetComponent<BoxCollider2D>().sharedMaterial = StartAJGame.Instance.BlockMaterial ;
		// OnEnable overwrites this mass with a value based on size and material.
		gameObject.GetComponent<BoxCollider2D>().rigidbody2D.mass = 1.0f ;
		// Trims 0.016 units from each side length of the collider's size as added, e.g. 1.0 by 1.0
		// becomes 0.984 by 0.984.
		gameObject.GetComponent<BoxCollider2D>().size -= new Vector2(0.016f, 0.016f) ;
		
		// Stored last because OnEnable reads these to derive HP, mass and score rate.
		this.Mat = Material ;
		this.width = width ;
		this.height = height ;
	}
	
	
	/// <summary>
	/// Called while the object is enabled.
	/// <remarks>Note that some values
	/// are overridden if the block is
	/// unmovable.</remarks>
	/// </summary>
	
	void OnEnable()
	{
		//Save Transform
		Position = this.transform ;
		
		//Set invulnerable time
		InvulnerableTime = 0.5f ;
			
		//No Ticking for the first
		FirstTick = true ;
		
		//Recollect Information
		this.Body = this.GetComponent<Rigidbody2D>() ;
		// Sorting order 4 for the block's sprite; this throws if Setup has not added the
		// tk2dSprite.
		this.GetComponent<tk2dSprite>().SortingOrder = 4 ;
		
		//Get collision information
		this.Info = this.gameObject.AddComponent<CollisionInformation>() ;
		// OnBlockCollision calls Info.DamageReceiver, which reaches TakeDamage through this
		// subscription; OnDisable removes it again.
		this.Info.DamageReceiver += TakeDamage ;
		this.Info.BODYTYPE = BodyType.BLOCK ;
		
		//Relative Masses by material
		float MassRelative = 1, RateRelative = 1 ;
		
		// A material code outside 0 to 4 keeps both factors at 1 and leaves ScoreRate as it was.
		switch (Mat)
		{
		case 0:
			RateRelative = 1.1f ;
			ScoreRate = 40 ;
			MassRelative = 3.5f ;
			break ;
		case 1:
			RateRelative = 0.8f ;
			ScoreRate = 20 ;
			MassRelative = 1.5f ;
			break ;
		case 2:
			RateRelative = 0.6f ;
			ScoreRate = 10 ;
			MassRelative = 0.4f ;
			break ;
		case 3:
			RateRelative = 1f ;
			ScoreRate = 100 ;
			MassRelative = 0.7f ;
			break ;
		case 4:
			RateRelative = 1f ;
			ScoreRate = 100 ;
			MassRelative = 1f ;
			break ;
		}
		
		// HP scales with area and the first factor, mass with area and the second. For example,
		// wood 1 by 2 gets HP 1.5 * 2 = 3 and mass 2 * 0.8 = 1.6; metal 2 by 2 gets HP 14 and mass
		// 4.4.
		HP = MassRelative * (width * height) ;
		MaxHP = HP ;
		
		//Rebasing some physics factors
		Body.angularDrag = 0.05f;
		Body.angularVelocity = 0.0f;
		Body.mass = width * height * RateRelative ;
		Body.drag = 0.0f ;
		// The body starts asleep and is put to sleep explicitly, so it does not move until
		// something wakes it.
		Body.sleepMode = RigidbodySleepMode2D.StartAsleep ;
		Body.interpolation = RigidbodyInterpolation2D.Interpolate ;
		Body.Sleep() ;
		
		// Unmovable blocks replace the values above with a huge mass and HP, no gravity and no
		// rotation, so hits can neither move nor break them.
		if(Unmovable)
		{
			Body.mass = 1000000f ;
			Body.drag = 0f ;
			Body.angularDrag = 0 ;
			Body.gravityScale = 0 ;
			Body.fixedAngle = true ;
			MaxHP = HP = 1000000f ;
			this.OriginalPos = this.transform.position ;
		}
	}
	
	void OnDisable()
	{
		// Unsubscribes the handler added in OnEnable.
		Info.DamageReceiver -= TakeDamage ;
	}
	
	/// <summary>
	/// Only subtracts; HP may go below zero here, and BlockUpdate decides on stage changes or
	/// destruction.
	/// </summary>
	public void TakeDamage(float Damage)
	{
		HP -= Damage ;
	}
	
	/// <summary>
	/// The order matters: pinning unmovable blocks, then the first-call reset, then
	/// invulnerability, then the destroy check, then stage sprites. The countdown subtracts
	/// Time.deltaTime each call, so the 0.5 second window lasts 0.5 seconds only when this runs
	/// once per frame.
	/// </summary>
	public void BlockUpdate()
	{
		if(!Unmovable)
		{
			// A spin slower than 0.05 either way is stopped.
			if(Mathf.Abs(Body.angularVelocity) < 0.05f)
				Body.angularVelocity = 0 ;
		}
		else {
			// Undoes any movement or damage since the previous call.
			this.transform.position = OriginalPos ;
			Body.velocity = Vector2.zero ;
			Body.angularVelocity = 0f ;
			this.HP = 1000000f ;
		}
			
		
		// Discards any damage taken before the first update and skips destruction and sprite
		// checks for this call.
		if(FirstTick)
		{
			FirstTick = false ;
			HP = MaxHP ;
			return ;
		}
		
		//Decrease invulnerable time
		InvulnerableTime -= Time.deltaTime ;
		// Damage taken during the window is undone every call until the timer runs out.
		if(InvulnerableTime > 0) {
			HP = MaxHP ;
			return ;
		}
		
		// The block is destroyed at zero HP or when its x leaves -11 to 11 or its y leaves -7 to
		// 8.
		if(HP <= 0 || Position.position.x > 11 || Position.position.x < -11 || Position.position.y > 8 || Position.position.y < -7) {
			
			// For example, a metal block 2 by 3 awards 6 * 40 = 240 on destruction.
			GamePlayManager.GiveScore(width * height * ScoreRate) ;
			
			// Earth (material 4) matches no case and plays no break sound.
			switch(Mat)
			{
			case 0:
				AJSound.PlaySound(AJSoundTag.Break_Concrete01) ;
				break ;
			case 1:
				AJSound.PlaySound(AJSoundTag.Break_Wood01) ;
				break ;
			case 2:
				AJSound.PlaySound(AJSoundTag.Break_Glass01) ;
				break ;
			case 3:
				AJSound.PlaySound(AJSoundTag.Explosion) ;
				break ;
				
			}
			
			// Dynamite also spawns an explosion under the scene root and 150 particles under the
			// owner's transform at the block's position.
			if(Mat == 3) {
			RuePool.Create(PoolTag.Explosion, this.transform.position).transform.parent = this.transform.root ;
			
				Transform ToParent = this.Owner.transform, ApplyAt = this.transform ;
				for(int i = 0 ; i < 150 ; i++) {
					RuePool.CreateWithParent(PoolTag.ExplosionParticle, ToParent, ApplyAt) ;
				}
			}
			
			// Every destroyed block spawns six death particles at its transform.
			Transform T = this.transform ;
			for(int i = 0 ; i < 6 ; i++) {
				RuePool.Create(PoolTag.DeathParticle, T) ;
			}
			
			// Unity destroys the object at the end of the frame, so the return keeps the sprite
			// code below from running on a block that is being removed.
			Destroy(this.gameObject) ;
			return ;
		}
		
		//Change graphics by HP
		float Percent = (100 * HP)/MaxHP ;
		if(Percent > 75) {
			// Returning to full health (after a reset to MaxHP) swaps the sprite back without any
			// score.
			if(Graphics.spriteId != Max_ID)
				Graphics.SetSprite(Max_ID) ;
		}
		
		else if (Percent > 25) {
				// Score is awarded once on entering the Mid stage. A block that drops from above
				// 75% straight to 25% or less skips Mid and scores only for Low.
				if(Graphics.spriteId != Mid_ID) {
					GamePlayManager.GiveScore(width * height * ScoreRate) ;
					Graphics.SetSprite(Mid_ID) ;
				}
		}
		else if(Graphics.spriteId != Low_ID){
					GamePlayManager.GiveScore(width * height * ScoreRate) ;
			Graphics.SetSprite(Low_ID) ;
		}
	}
	
	void OnDestroy()
	{
		// Keeps OnBlockCollision from dealing damage while the object is being torn down.
		FirstTick = true ;
		// Removes this block from the owner's list that holds it.
		Owner.Blocks.Remove(this) ;
	}

	/// <summary>
	/// Plays a material hit sound only when the other body is tagged JANITOR; glass, metal and wood
	/// each have their own sound and dynamite uses a wood hit. Every collision, tagged or not, then
	/// goes on to OnBlockCollision.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision) {
		CollisionInformation collider = collision.gameObject.GetComponent<CollisionInformation>() ;
		if(collider != null) {
			switch(collider.BODYTYPE) {
			case BodyType.JANITOR:
				{
				switch(Mat)
				{
				case 0:
					AJSound.PlaySound(AJSoundTag.Hit_Concrete01) ;
					break ;
				case 1:
					AJSound.PlaySound(AJSoundTag.Hit_Wood01) ;
					break ;
				case 2:
					AJSound.PlaySound(AJSoundTag.Hit_Glass01) ;
					break ;
				case 3:
					AJSound.PlaySound(AJSoundTag.Hit_Wood02) ;
					break ;
				}
				break ;
				}
				
			} 
		}
		OnBlockCollision(collision) ;
	}
	void OnCollisionStay2D(Collision2D collision) {
		
	}
	
	/// <summary>
	/// Damage comes from body speeds, and only when the other object carries a CollisionInformation
	/// and, on this path, a Rigidbody2D.
	/// </summary>
	public void OnBlockCollision(Collision2D collision)
	{
		if(FirstTick)
			return ;
		
		CollisionInformation collider = collision.gameObject.GetComponent<CollisionInformation>() ;
		
		if(collider != null) {
			// Hits from a janitor deal no damage through this path, and unmovable blocks never
			// take collision damage.
			if(collider.BODYTYPE != BodyType.JANITOR && !Unmovable)	{
				// Adds both speeds rather than using the relative velocity, so the direction of
				// travel has no effect.
				float Mag = collider.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude + Body.velocity.magnitude ;
				
				//Reduce force power
				Mag *= 0.01f ;
				
				// Dynamite takes four times the damage, so the same hit deals 0.32.
				if(Mat == 3)
					Mag *= 4 ;
				// Routed through the delegate so every handler subscribed to DamageReceiver,
				// including TakeDamage, receives it.
				Info.DamageReceiver(Mag) ;
			}		
		}
	}
}
