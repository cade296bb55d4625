// Stand-in for Unity Ads: nothing is fetched; an ad shown is a console line.
namespace UnityEngine.Advertisements {

public static class Advertisement {
	static string gameId;
	public static void Initialize (string gameId) => Advertisement.gameId = gameId;
	public static bool IsReady () => gameId != null;
	public static void Show () => System.Console.WriteLine("Unity ad for game " + gameId);
}
}
