// Test helpers: start the game as the example does, and drive the finger on what it shows.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>
	/// A fresh scene and fresh progress (the game keeps both in statics), an empty save folder unless
	/// one is given, then the start object as the example creates it, and one frame.
	/// </summary>
	public static StartAJGame Start(string DataDir = null)
	{
		Host.Reset();
		AllUserData.UnlockedLevels = 1;
		AllUserData.ScrubberCount = 1;
		AllUserData.SprayCount = 1;
		AllUserData.HasUsedScrubberBefore = false;
		AllUserData.HasUsedSprayBefore = false;
		AllUserData.MaxScoreForLevels.Clear();
		AllUserData.PlungerCountForLevels.Clear();
		if(SoundManager.IsMuted()) { SoundManager.Mute(); }
		Environment.SetEnvironmentVariable("AJ_DATA_DIR", DataDir ?? Directory.CreateTempSubdirectory().FullName);
		new GameObject("StartAJGame").AddComponent<StartAJGame>();
		Host.Frame();
		return StartAJGame.Instance;
	}

	public static void Wait(float Seconds) { Host.Run(Seconds); }

	/// <summary>
	/// The first active object of that name.
	/// </summary>
	public static GameObject Find(string Name)
	{
		foreach(Transform T in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if(T.name == Name && T.gameObject.activeInHierarchy) { return T.gameObject; }
		}
		return null;
	}

	/// <summary>
	/// Where the object is on the screen, through the camera that shows its layer.
	/// </summary>
	public static Vector3 ScreenOf(GameObject Go)
	{
		foreach(Camera Cam in Camera.allCameras)
		{
			if((Cam.cullingMask & (1 << Go.layer)) != 0) { return Cam.WorldToScreenPoint(Go.transform.position); }
		}
		throw new InvalidOperationException(Go.name + " is on no camera");
	}

	public static void Tap(GameObject Go) { Vector3 P = ScreenOf(Go); TapAt(P.x, P.y); }

	public static void TapAt(float X, float Y)
	{
		Host.Press(X, Y);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	/// <summary>
	/// What the game and the stand-ins print while Act runs.
	/// </summary>
	public static string Printed(Action Act)
	{
		TextWriter Was = Console.Out;
		StringWriter Out = new StringWriter();
		Console.SetOut(Out);
		try { Act(); } finally { Console.SetOut(Was); }
		return Out.ToString();
	}

	/// <summary>
	/// As the example's drag: press, ten moves, release.
	/// </summary>
	public static void Drag(float X1, float Y1, float X2, float Y2)
	{
		Host.Press(X1, Y1);
		Host.Frame();
		for(int i = 1; i <= 10; i++)
		{
			Host.Move(X1 + (X2 - X1) * i / 10f, Y1 + (Y2 - Y1) * i / 10f);
			Host.Frame();
		}
		Host.Release();
		Host.Frame();
	}
}
