// Stand-in for the bridge to the game's Android side: the ads print a line, ExitGame quits.
using System;
using UnityEngine;

public static class Will_ToAndroid {
	public static void ShowAd(){
		Console.WriteLine("Android: ShowAd");
	}

	public static void ShowVudioAD(){
		Console.WriteLine("Android: ShowVudioAD");
	}

	public static void ExitGame(){
		Application.Quit();
	}
}
