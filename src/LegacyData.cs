/// <summary>
/// Plain holder for stored level data; EntryCount is not checked against Entries.
/// </summary>
public class LegacyData
{
	public int EntryCount;
	public LegacyDataEntry[] Entries;
	
	public LegacyData()
	{
	}
}

public class LegacyDataEntry
{
	public float TargetScore;
	public float CurrentScore;
	public int[] Janitors;
	public BlockEntry[] Blocks;
	public GermEntry[] Germs;
	public int Index;
}

/// <summary>
/// Germ placement as stored; Rotation is an angle around Z.
/// </summary>
public class GermEntry
{
	public float X;
	public float Y;
	public float Width;
	public float Height;
	public float Rotation;
	public int GermType;
}

/// <summary>
/// Block placement as stored, in the order LevelDataEntry.AddBlock takes it; Rotation is an angle
/// around Z and Width and Height are in grid units.
/// </summary>
public class BlockEntry
{
	public float X;
	public float Y;
	public float Rotation;
	public int BlockType;
	public int Width;
	public int Height;
}
