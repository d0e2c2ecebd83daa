/*
 * Wraps Unity's Social API on top of Google Play Games. Init activates the Play Games platform and
 * starts sign-in, after which score reports, achievement unlocks and the native leaderboard and
 * achievement screens go through this class. Most calls that need a signed-in user check
 * Social.localUser.authenticated first. When the user is not signed in, they restart
 * authentication instead, so the request is dropped rather than queued.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook.Unity;

namespace Minevik.social
{
    public static class LeaderboardManager
    {
        public static bool LEADERBOARD_INIT_IS_INITIALIZED = false;

        private static List<LEADERBOARDIDS.LeaderboardId> _LEADERBOARDIDS;

        private static ILeaderboard lb;
        private static Action<bool> onResultX;
        private static Action<bool> onResultY;
        private static Action<bool> onResultZ;

        public static List<LEADERBOARDIDS.LeaderboardId> LEADERBOARDIDS { get { return _LEADERBOARDIDS; } set { _LEADERBOARDIDS = value; } }
        public static void Init()
        {
            PlayGamesPlatform.DebugLogEnabled = true;

            // Activate must come before AuthAndroid so that Social.localUser and Social.Active
            // refer to the Play Games implementation.
            PlayGamesPlatform.Activate();
            AuthAndroid();
        }
        public static void AuthAndroid()
        {
            // Sign-in completes asynchronously and its result arrives only through this callback.
            Social.localUser.Authenticate((bool success) => { OnConnectionResponse(success); });
        }
        static private void OnConnectionResponse(bool authenticated)
        {
            if (authenticated)
            {
                Debug.Log("Authenticate succes " + authenticated.ToString());
            }
            else
            {
            }
        }

        static void serviceNotReadyHandler(string error)
        {
            Debug.Log("Service is not ready !");
        }


        static void serviceReadyHandler()
        {
            Debug.Log("Service is ready");
        }
        public static void ProcessAuthenticate(bool success)
        {
        }

        /// <summary>
        /// Opens the native screen without checking sign-in first.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Social.ShowLeaderboardUI();
            // LEADERBOARDIDS must be assigned before this runs, since the loop reads its Count.
            for (int i = 0; i < LEADERBOARDIDS.Count; i++)
            {
                Debug.Log(LEADERBOARDIDS[i].leaderboardId);
            }
        }

        public static void ShowAchievementUI()
        {
            if (IsInitialized())
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                AuthAndroid();
            }
        }

        public static bool IsInitialized()
        {
            // The sign-in state, not whether Init has run, decides what counts as initialized
            // here.
            return Social.localUser.authenticated;
        }


        public static void ReportScore(int score, string Leaderboard_id)
        {


            // When the user is not signed in, the score is neither reported nor retried, so the
            // caller must report it again after sign-in.
            if (IsInitialized())
            {
                Social.Active.ReportScore(score, Leaderboard_id, (bool success) =>
                {

                    if (success)
                    {
                        Debug.Log("Update score success!");
                    }
                    else
                    {
                        Debug.Log("Update score fail!");
                    }
                });

            }
            else
            {
                AuthAndroid();
            }

        }


        /// <summary>
        /// Under the Social API's 0 to 100 progress scale, reporting 100 marks an achievement as
        /// fully unlocked.
        /// </summary>
        static float achievementProgress = 100;
        public static void UnlockAchievement(string achievementId)
        {
            if (IsInitialized())
            {
                // The callback only logs the outcome, so a failed unlock is not retried.
                Social.Active.ReportProgress(achievementId, achievementProgress, (bool succes) =>
                {
                    if (succes)
                    {
                        Debug.Log("Unlock Achievement succes!");
                    }
                    else
                    {
                        Debug.Log("Unlock Achievement fail!");

                    }
                });

            }
            else
            {
                AuthAndroid();
            }
        }
    }

}
