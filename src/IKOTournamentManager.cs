/*
 * Tournament manager contract: game-manager and tournament callbacks plus joining and leaving a
 * tournament.
 */
using SelneRa.Gameplay;

public interface IKOTournamentManager : IGameManager, IKOTournamentCallbacks {
    void JoinTournament(CGMatchArenaSettings settings);
    void OnJoiningTournament();
    void OnLeavingTournament();
}
