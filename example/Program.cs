// The host's part: Unity would load the scene that holds StartAJGame and run its frames; this program
// does that and no more, reading the finger from standard input (see README.md for the commands).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		new GameObject("StartAJGame").AddComponent<StartAJGame>();
		string Line;
		while((Line = Console.ReadLine()) != null)
		{
			string[] A = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(A.Length == 0) { continue; }
			float[] N = Array.ConvertAll(A[1..], S => float.Parse(S, CultureInfo.InvariantCulture));
			switch(A[0])
			{
			case "wait": Host.Run(N[0]); break;
			case "tap": Host.Press(N[0], N[1]); Host.Frame(); Host.Release(); Host.Frame(); break;
			case "drag":
				Host.Press(N[0], N[1]);
				Host.Frame();
				for(int i = 1; i <= 10; i++)
				{
					Host.Move(N[0] + (N[2] - N[0]) * i / 10f, N[1] + (N[3] - N[1]) * i / 10f);
					Host.Frame();
				}
				Host.Release();
				Host.Frame();
				break;
			case "show": Show(); break;
			case "quit": return;
			default: Console.WriteLine("unknown command: " + A[0]); break;
			}
		}
	}

	/// <summary>
	/// Prints each visible sprite and text: object, sprite or text, screen position through the camera
	/// that shows its layer (off the screen for what has scrolled away), alpha.
	/// </summary>
	static void Show()
	{
		foreach(tk2dSprite S in UnityEngine.Object.FindObjectsOfType<tk2dSprite>())
		{
			if(S.CurrentSprite != null) { Print(S, "sprite " + S.CurrentSprite.name, S.color.a); }
		}
		foreach(tk2dTextMesh T in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
		{
			Print(T, "text \"" + T.text + "\"", T.color.a);
		}
	}

	static void Print(Component C, string What, float Alpha)
	{
		if(!C.gameObject.activeInHierarchy || Alpha <= 0f) { return; }
		foreach(Camera Cam in Camera.allCameras)
		{
			if((Cam.cullingMask & (1 << C.gameObject.layer)) == 0) { continue; }
			Vector3 P = Cam.WorldToScreenPoint(C.transform.position);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} at {2:0} {3:0} alpha {4:0.##}", C.name, What, P.x, P.y, Alpha));
			return;
		}
	}
}
