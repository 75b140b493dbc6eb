/*
 * Shows the stored best score for the current level, looked up once on the first Update after each
 * enable and written with comma group separators, so 12345 shows as 12,345.
 */
using UnityEngine;
using System.Globalization;

public class HiScoreBarLogic : MonoBehaviour 
{
    public tk2dTextMesh Mesh;

    public int  MaxHi;
    public bool CheckDone;

    void OnEnable ()
    {
        MaxHi       = 0;
        CheckDone   = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!CheckDone)
        {
            CheckDone   = true;
            MaxHi       = AllUserData.GetCurrentMaxScore(GamePlayManager.Instance.LevelData.LevelNumber);

            // Zero is written out directly.
            if (MaxHi == 0)
            {
                Mesh.text = "0";
            }
            else
            {
                Mesh.text = MaxHi.ToString("#,0", CultureInfo.InvariantCulture);
            }
        }
	}
}
