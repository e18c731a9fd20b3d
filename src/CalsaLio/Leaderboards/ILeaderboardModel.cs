/*
 * Leaderboard entries with a change signal. Init takes a user ID, and the setters update the
 * player's score, nickname and avatar.
 */
using System.Collections.Generic;

namespace CalsaLio.Leaderboards
{
    public interface ILeaderboardModel
    {
        List<LeaderboardNodeData> LeaderboardData { get; }
        
        OnLeaderboardChangeSignal OnLeaderboardChange { get; }

        void Init(string uid);

        void SetMyBestScore(int score, string nickname, int avatar);
        void SetMyNickname(string nickname);
        void SetMyAvatar(int avatar);
    }
}
