// Stand-in for the StartApp ad SDK: it prints its calls, and as no ad can be shown here it never handles the back key.
using System;

namespace StartApp {
	public static class StartAppWrapper {
		public static void loadAd(){
			Console.WriteLine("StartApp: loadAd");
		}

		public static bool onBackPressed(string gameObjectName){
			Console.WriteLine("StartApp: onBackPressed " + gameObjectName);
			return false;
		}
	}
}
