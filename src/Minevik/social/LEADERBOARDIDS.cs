using System.Collections.Generic;
using UnityEngine;

namespace Minevik.social
{
    public class LEADERBOARDIDS : MonoBehaviour
    {
        [System.Serializable]
        public class MyClass
        {
            public string leaderboardId;
        }

        public List<MyClass> leaderboardIds = new List<MyClass>();

        private void Start()
        {
            LeaderboardManager.LEADERBOARDIDS = leaderboardIds;
            LeaderboardManager.Init();
        }
    }
}
