using UnityEngine;

public class ScoreBarLogic : MonoBehaviour {

	public tk2dTextMesh Mesh;
	void Update()
	{
		int Score = RueGlobal.GetValue(GlobalIntTag.CurrentLevelScore);

		// Zero is written by hand.
		if(Score == 0)
		{
			Mesh.text = "0";
		}
		else
		{
			// Invariant culture keeps the group separator a comma, e.g. 12345 shows "12,345" and 5
			// shows "5".
			Mesh.text = Score.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}
	}

}
