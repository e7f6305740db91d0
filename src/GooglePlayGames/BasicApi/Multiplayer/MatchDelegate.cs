namespace GooglePlayGames.BasicApi.Multiplayer {
    // <summary>
    // Delegate for notifying a match event.
    // </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
