namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Match delegate. Used within the multiplayer invitation to give the game
    /// the opportunity to enact a policy regarding match invitations on
    /// behalf of the player.  Throw an exception to signal that the match should not be
    /// accepted.
    /// </summary>
    ///
    /// <param name="match">Match.</param>
    /// <param name="shouldAutoLaunch">Whether or not to immediately begin the game associated with
    /// the invitation. </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
