/*
 * On each click of the Button on its GameObject, this opens the leaderboard screen through
 * LeaderboardManager, which does not check sign-in first.
 */
using UnityEngine;
using UnityEngine.UI;
using Minevik.social;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class OpenLeaderboard : MonoBehaviour
{

    // Use this for initialization
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => { OnClicked(); });
    }

    public void OnClicked()
    {
        LeaderboardManager.ShowLeaderboardUI();
    }
}
