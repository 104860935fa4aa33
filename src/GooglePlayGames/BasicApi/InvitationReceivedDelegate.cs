namespace GooglePlayGames.BasicApi
{
    using System;
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Invitation received delegate. When implementing, examine the invitation parameter
    /// or fail with a new Exception in which case the invitation will be automatically
    /// declined on behalf of the player.
    ///
    /// This is intended to give the game the opportunity to enact a policy regarding invitations
    /// before the player is bothered with the invitation.  Throw and Exception if the invitation
    /// should be declined.
    /// </summary>
    ///
    /// <param name="invitation">The invitation details.</param>
    /// <param name="shouldAutoAccept"> Whether or not to immediately begin the game associated
    /// with the invitation.</param>
    public delegate void InvitationReceivedDelegate(
        Invitation invitation, bool shouldAutoAccept);
}
