using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard screen: Instance is set while the screen is up (WinScript ignores taps then),
/// GiveEntries fills its rows, and a tap on BackButton closes it again.
/// </summary>
public class LeaderboardsScript : MonoBehaviour
{
    public static LeaderboardsScript Instance;
    /// <summary>
    /// One text per row, top row first; Names[i] and Scores[i] make row i.
    /// </summary>
    public List<tk2dTextMesh> Names = new List<tk2dTextMesh>();
    public List<tk2dTextMesh> Scores = new List<tk2dTextMesh>();
    public GameObject BackButton;

    /// <summary>
    /// The rows start empty until the entries arrive.
    /// </summary>
    void OnEnable()
    {
        Instance = this;
        GiveEntries(new List<string>(), new List<string>());
        EasyTouch.On_SimpleTap += EasyTouch_On_SimpleTap;
    }

    void OnDisable()
    {
        if (Instance == this) { Instance = null; }
        EasyTouch.On_SimpleTap -= EasyTouch_On_SimpleTap;
    }

    /// <summary>
    /// Shows the entries in the order given; rows beyond them are blank and entries beyond the
    /// rows are not shown.
    /// </summary>
    public void GiveEntries(List<string> Name, List<string> Score)
    {
        for (int i = 0; i < Names.Count; i++)
        {
            Names[i].text = i < Name.Count ? Name[i] : string.Empty;
            Scores[i].text = i < Score.Count ? Score[i] : string.Empty;
        }
    }

    void EasyTouch_On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickObject != null && gesture.pickObject == BackButton)
        {
            gameObject.SetActive(false);
        }
    }
}
