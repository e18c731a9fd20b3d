/*
 * Challenge progress contract. Start takes a challenge id, while Complete, Fail and Cancel take
 * none and act on the ActiveChallenge. Counts, ids, challenge data and completion for each id can
 * be queried.
 */
using System.Collections.Generic;

namespace CalsaLio.Challenges.API.Models
{
    public interface IChallengesModel
    {
        bool IsEnabled { get; }

        bool CanBeShown { get; }

        int AllChallengesCount { get; }
        int CompletedChallengesCount { get; }
        bool IsChallengeActive { get; }
        ChallengeData ActiveChallenge { get; }

        void Init();

        void Start(string challengeId);
        void Complete();
        void Fail(string failMessage = null);
        void Cancel();

        bool IsCompleted(string challengeId);

        List<string> GetChallengesIds();
        ChallengeData GetChallenge(string challengeId);
    }
}
