using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public partial class StartAJGame
{
    /// <summary>
    /// Reads Resources/Levels.xml into LegacyData and makes a level template under Prefabs for each
    /// entry, in order: a LevelDataEntry set up with the entry's Index (zero-based, as LevelSelector
    /// and WinScript expect), the stage's background (1 school for levels 1-10, 2 office, 3 hospital,
    /// 4 restaurant), the target score, then its blocks, germs and janitors.
    /// </summary>
    List<GameObject> MakeLevels()
    {
        string Text = ((TextAsset)Resources.Load("Levels")).text;
        LegacyData Data = (LegacyData)new XmlSerializer(typeof(LegacyData)).Deserialize(new StringReader(Text));
        List<GameObject> Levels = new List<GameObject>();
        foreach (LegacyDataEntry Entry in Data.Entries)
        {
            // Under Prefabs before the component is added, so the template never runs.
            LevelDataEntry Level = Template("Level" + (Entry.Index + 1)).AddComponent<LevelDataEntry>();
            Level.Setup(Entry.Index);
            Level.BGType = Entry.Index / 10 + 1;
            Level.TargetScore = Entry.TargetScore;
            foreach (BlockEntry Block in Entry.Blocks)
            {
                Level.AddBlock(Block.X, Block.Y, Block.Rotation, Block.BlockType, Block.Width, Block.Height);
            }
            foreach (GermEntry Germ in Entry.Germs)
            {
                Level.AddGerm(Germ.X, Germ.Y, Germ.Rotation, Germ.GermType);
            }
            foreach (int Janitor in Entry.Janitors)
            {
                Level.AddJanitor(Janitor);
            }
            Levels.Add(Level.gameObject);
        }
        return Levels;
    }
}
