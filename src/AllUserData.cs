/*
 * Keeps the player's progress in static fields: the number of unlocked levels, the best score and
 * plunger count per level, scrubber and spray stock, and first-use flags. It persists them with
 * ES2 under fixed keys. The enabled instance sets Instance, fills the per-level lists with zeros,
 * then loads saved values. The static mutators save through Instance, so they need that instance
 * to have been enabled first. Everything is saved again on OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
public class AllUserData : MonoBehaviour
{
    /// <summary>
    /// This value sets the size of both per-level lists and is also part of their save keys.
    /// </summary>
    public static int LevelTotal = 40;
    /// <summary>
    /// This is a count of playable levels, starting at level index 0. A value of 1 means only level
    /// 0 is open.
    /// </summary>
    public static int UnlockedLevels = 1;
    public static List<int> MaxScoreForLevels = new List<int>();
    
    public static List<int> PlungerCountForLevels = new List<int>();

    public static int ScrubberCount = 1;
    public static int SprayCount = 1;
    public static bool HasUsedScrubberBefore = false;
    public static bool HasUsedSprayBefore = false;

    /// <summary>
    /// This flag marks that a save exists. Without it, Load keeps the defaults above.
    /// </summary>
    private const string ContainsData = "ContainsData";
    private const string LevelScore = "LevelScore";


    public static AllUserData Instance;
    public static bool CanUseSpray() {
        if (SprayCount > 0) {
            return true;
        }
        return false;
    }
    public static bool CanUseScrubber() {
        if (ScrubberCount > 0) {
            return true;
        }
        return false;

    }
    /// <summary>
    /// When stock remains, one is used and the change is saved. At zero it returns false and
    /// changes nothing.
    /// </summary>
    public static bool UseScrubber()
    {
        if (ScrubberCount > 0)
        {
            ScrubberCount--;
            Instance.Save();
            return true;
        }
        return false;

    }
    public static bool UseSpray()
    {
        if (SprayCount > 0)
        {
            SprayCount--;
            Instance.Save();
            return true;
        }
        return false;

    }
    public static void AddScrubber()
    {
        ScrubberCount++;
        Instance.Save();
    }
    public static void AddSpray()
    {
        SprayCount++;
        Instance.Save();
    }

    /// <summary>
    /// Only finishing the highest unlocked level opens a new one. For example, with UnlockedLevels
    /// 3, finishing level 2 makes it 4, while finishing level 0 does nothing. The count is capped
    /// at LevelTotal.
    /// </summary>
    public static void UnlockNextLevel(int FromThisLevel)
    {
        if (FromThisLevel + 1 == UnlockedLevels)
        {
            UnlockedLevels++;
            if (UnlockedLevels > LevelTotal)
            {
                UnlockedLevels = LevelTotal;
            }
            Instance.Save();
        }
    }
    /// <summary>
    /// This sums all LevelTotal entries, so the lists must already have been filled by OnEnable.
    /// </summary>
    public static int GetAllScoresAdded() {
        int tmpInt = 0;
        for (int i = 0; i < LevelTotal; i++) {
            tmpInt += MaxScoreForLevels[i];
        }
        return tmpInt;
    }
    /// <summary>
    /// Plungers and score are each kept only when higher than before. Each change saves on its own.
    /// The method returns true only for a new best score, even if the plunger count rose.
    /// </summary>
    public static bool PassScore(int Score, int Plungers, int ForLevel) {
        if (PlungerCountForLevels[ForLevel] < Plungers) {
            PlungerCountForLevels[ForLevel] = Plungers;
            Instance.Save();

        }
        if (MaxScoreForLevels[ForLevel] < Score) {
            MaxScoreForLevels[ForLevel] = Score;
            Instance.Save();
            return true;
        }
        return false;
    }
    /// <summary>
    /// A level index at or past LevelTotal returns 0 instead of reading the list.
    /// </summary>
    public static int GetCurrentMaxScore(int Level) {
        if (Level < LevelTotal) {
            return MaxScoreForLevels[Level];
        }
        return 0;
    }


    /// <summary>
    /// The lists must hold LevelTotal entries before Load, because Load assigns values by index.
    /// </summary>
    void OnEnable() {
        Instance = this;
        for (int i = 0; i < LevelTotal; i++) {
            MaxScoreForLevels.Add(0);
            PlungerCountForLevels.Add(0);
        }
        Load();
    }
    void OnDisable() {
        Save();
    }
    public void Save() {
        ES2.Save<bool>(true, ContainsData);
        for (int i = 0; i < LevelTotal; i++) {
            // Keys combine LevelTotal, a tag and the index. With 40 levels, level 3 is stored
            // under "40Number3" and "40Plungers3".
            ES2.Save<int>(MaxScoreForLevels[i], LevelTotal + "Number" + i);
            
            ES2.Save<int>(PlungerCountForLevels[i], LevelTotal + "Plungers" + i);
        }
        ES2.Save<bool>(HasUsedScrubberBefore, "ScrubberUsage");
        ES2.Save<bool>(HasUsedSprayBefore, "SprayUsage");
        ES2.Save<int>(UnlockedLevels, "CurrentLastLevel");
        ES2.Save<int>(ScrubberCount, "ScrubberCount");
        ES2.Save<int>(SprayCount, "SprayCount");
    }
    public void Load() {
        if (ES2.Exists(ContainsData)) {
            for (int i = 0; i < LevelTotal; i++) {
                MaxScoreForLevels[i] = ES2.Load<int>(LevelTotal + "Number" + i);
                PlungerCountForLevels[i] = ES2.Load<int>(LevelTotal + "Plungers" + i);
            }
            UnlockedLevels = ES2.Load<int>("CurrentLastLevel");
            ScrubberCount = ES2.Load<int>("ScrubberCount");
            SprayCount = ES2.Load<int>("SprayCount");
            HasUsedScrubberBefore = ES2.Load<bool>("ScrubberUsage");
            HasUsedSprayBefore = ES2.Load<bool>("SprayUsage");
            
        }
    }








    /// <summary>
    /// From is inclusive and To is exclusive, so From 0 and To 10 sums levels 0 to 9. An empty
    /// range returns 0.
    /// </summary>
    public static int GetPlungerCountFromTo(int From, int To) {
        int tmpCount = 0;
        for (int i = From; i < To; i++) {
            tmpCount += PlungerCountForLevels[i];
        }
        return tmpCount;
    }
    /// <summary>
    /// This returns the highest best score in the range [From, To). An empty range, or all zero
    /// scores, returns 0.
    /// </summary>
    public static int GetMaxScoreOfLevelsBetween(int From, int To) {
        int tmpInt = 0;
        for (int i = From; i < To; i++) {
            int tmpScore = MaxScoreForLevels[i];
            if (tmpScore > tmpInt) {
                tmpInt = tmpScore;
            }
        }
        return tmpInt;
    }


}
