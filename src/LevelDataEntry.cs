/*
 * Builds one level at runtime as a hierarchy of GameObjects. Setup creates holder objects for
 * blocks, germs, janitors and the slingshot under the owning object, and adds SlingShot and
 * GamePlayManager. The Add methods then create child objects under those holders and record their
 * components in the lists. Setup must run before any Add call, because it creates both the lists
 * and the holders. Janitor sprites and idle animations are taken from StartAJGame.Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataEntry : MonoBehaviour
{
	public float TargetScore;
	public float CurrentMaxScore;
	public List<BlocksData> Blocks;
	public List<GermsData> Germs;
	public List<BaseJanitor> Janitors;
	
	public GameObject Owner;
	
	public GameObject BlocksHolder;
	public GameObject GermsHolder;
	public GameObject JanitorsHolder;
	public GameObject SlingShotHolder;
	
	public int LevelNumber;
	public int BGType;

	/// <summary>
	/// The constructor does nothing. The component is set up through Setup after being added.
	/// </summary>
	public LevelDataEntry ()
	{
	}

	public void Setup(int Number)
	{
		LevelNumber = Number;
		Blocks = new List<BlocksData> ();
		Germs = new List<GermsData> ();
		Janitors = new List<BaseJanitor> ();
		// All holders are parented to Owner, so destroying Owner removes the whole level.
		Owner = this.gameObject;
        BlocksHolder = new GameObject("Blocks");
        GermsHolder = new GameObject("Germs");
        JanitorsHolder = new GameObject("Janitors");
        SlingShotHolder = new GameObject("SlingShot");
        SlingShotHolder.transform.parent = Owner.transform;
        BlocksHolder.transform.parent = Owner.transform;
        GermsHolder.transform.parent = Owner.transform;
        JanitorsHolder.transform.parent = Owner.transform;
        SlingShotHolder.AddComponent<SlingShot>();
		Owner.AddComponent<GamePlayManager> ();
	}

	public void AddBlock(float X, float Y, float Rot, int blockType, int width, int height)
	{
		GameObject tmpBlock = new GameObject ("Block");
		tmpBlock.transform.parent = BlocksHolder.transform;
		// The block is listed and given its owner before Setup runs. Its position and rotation are
		// applied after Setup: the block sits at Z 0, rotated Rot degrees about Z.
		BlocksData tmpBlockData = tmpBlock.AddComponent<BlocksData> ();
		Blocks.Add (tmpBlockData);
		tmpBlockData.Owner = this;
		tmpBlockData.Setup (blockType, width, height);
		tmpBlockData.transform.position = new Vector3 (X, Y, 0);
		tmpBlockData.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, Rot));
	}

	public void AddGerm(float X, float Y, float Rot, int germType)
	{
		GameObject tmpGerm = new GameObject ("Germ");
		tmpGerm.transform.parent = GermsHolder.transform;
		GermsData tmpGermData = tmpGerm.AddComponent<GermsData> ();
		Germs.Add (tmpGermData);
		tmpGermData.Owner = this;
		// As with blocks, the germ's position and Z rotation in degrees are set after Setup.
		tmpGermData.Setup (germType);
		tmpGermData.transform.position = new Vector3 (X, Y, 0);
		tmpGermData.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, Rot));
	}

	/// <summary>
	/// The values 1 to 5 map to red, blue, yellow, green and pink janitors. Any other value adds
	/// nothing.
	/// </summary>
	public void AddJanitor(int type)
	{
		switch(type)
		{
		case 1:
            GameObject tmpRJ = new GameObject("RedJanitor");
            tmpRJ.transform.parent = JanitorsHolder.transform;
			Janitors.Add(tmpRJ.AddComponent<RedJanitor>());
			
			// The sprite shows the first blink frame, and the idle clip is looked up by name in
			// the same animation library.
			tmpRJ.AddComponent<tk2dSprite>().SetSprite(StartAJGame.Instance.Characters, "red_janitor_blink_01");
			int clipidRJ = StartAJGame.Instance.CharacterAnimations.GetClipIdByName("RedJanitor_Idle");
			tk2dSpriteAnimator.AddComponent(tmpRJ, StartAJGame.Instance.CharacterAnimations, clipidRJ);
			// The collider is added after the sprite, and its starting radius is cut to three
			// quarters; for example, 1 becomes 0.75. The same steps repeat for each colour below.
			tmpRJ.AddComponent<CircleCollider2D>().radius *= 0.75f;
			break;
			
		case 2:
            GameObject tmpBJ = new GameObject("BlueJanitor");
            tmpBJ.transform.parent = JanitorsHolder.transform;
			Janitors.Add(tmpBJ.AddComponent<BlueJanitor>());
			
			tmpBJ.AddComponent<tk2dSprite>().SetSprite(StartAJGame.Instance.Characters, "blue_janitor_blink_01");
			int clipidBJ = StartAJGame.Instance.CharacterAnimations.GetClipIdByName("BlueJanitor_Idle");
			tk2dSpriteAnimator.AddComponent(tmpBJ, StartAJGame.Instance.CharacterAnimations, clipidBJ);
			tmpBJ.AddComponent<CircleCollider2D>().radius *= 0.75f;
			break;
			
		case 3:
            GameObject tmpYJ = new GameObject("YellowJanitor");
            tmpYJ.transform.parent = JanitorsHolder.transform;
			Janitors.Add(tmpYJ.AddComponent<YellowJanitor>());
			
			tmpYJ.AddComponent<tk2dSprite>().SetSprite(StartAJGame.Instance.Characters, "yellow_janitor_blink_01");
			int clipidYJ = StartAJGame.Instance.CharacterAnimations.GetClipIdByName("YellowJanitor_Idle");
			tk2dSpriteAnimator.AddComponent(tmpYJ, StartAJGame.Instance.CharacterAnimations, clipidYJ);
			tmpYJ.AddComponent<CircleCollider2D>().radius *= 0.75f;
			break;
			
		case 4:
            GameObject tmpGJ = new GameObject("GreenJanitor");
            tmpGJ.transform.parent = JanitorsHolder.transform;
			Janitors.Add(tmpGJ.AddComponent<GreenJanitor>());
			
			tmpGJ.AddComponent<tk2dSprite>().SetSprite(StartAJGame.Instance.Characters, "green_janitor_blink_01");
			int clipidGJ = StartAJGame.Instance.CharacterAnimations.GetClipIdByName("GreenJanitor_Idle");
			tk2dSpriteAnimator.AddComponent(tmpGJ, StartAJGame.Instance.CharacterAnimations, clipidGJ);
			tmpGJ.AddComponent<CircleCollider2D>().radius *= 0.75f;
			break;
			
		case 5:
			GameObject tmpPJ = new GameObject("PinkJanitor");
            tmpPJ.transform.parent = JanitorsHolder.transform;
			Janitors.Add(tmpPJ.AddComponent<PinkJanitor>());
			
			tmpPJ.AddComponent<tk2dSprite>().SetSprite(StartAJGame.Instance.Characters, "pink_janitor_blink_01");
			int clipidPJ = StartAJGame.Instance.CharacterAnimations.GetClipIdByName("PinkJanitor_Idle");
			tk2dSpriteAnimator.AddComponent(tmpPJ, StartAJGame.Instance.CharacterAnimations, clipidPJ);
			tmpPJ.AddComponent<CircleCollider2D>().radius *= 0.75f;
			break;
		}
	}
}
