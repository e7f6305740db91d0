namespace GooglePlayGames.BasicApi {
    using System;
    using GooglePlayGames.BasicApi.Multiplayer;

    // <summary>
    //  Delegate for notifying invitations to the current player.
    // </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
