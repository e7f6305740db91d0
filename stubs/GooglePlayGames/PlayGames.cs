// Stand-in for the games platform plug-in: activation does nothing here, and nobody is signed in
// (see Social in the engine stand-in).
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void Activate() { }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}
