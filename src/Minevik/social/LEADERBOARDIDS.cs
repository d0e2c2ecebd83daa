/*
 * Holds a list of leaderboard ids and, on Start, hands that same list instance to
 * LeaderboardManager before calling its Init.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Minevik.social
{
    public class LEADERBOARDIDS : MonoBehaviour
    {
        [System.Serializable]
        public class LeaderboardId
        {
            public string leaderboardId;
        }

        public List<LeaderboardId> leaderboardIds = new List<LeaderboardId>();

        private void Start()
        {
            LeaderboardManager.LEADERBOARDIDS = leaderboardIds;
            LeaderboardManager.Init();
        }
    }
}
