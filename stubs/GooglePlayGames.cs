// Stands in for the Google Play Games sign-in plug-in: its clients, with nothing that the game calls.
namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient { }

	public class DummyClient : IPlayGamesClient { }
}

namespace GooglePlayGames.Android
{
	public class AndroidClient : GooglePlayGames.BasicApi.IPlayGamesClient { }
}
