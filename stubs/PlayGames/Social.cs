// Stand-in for Unity's Social API backed by Google Play Games: sign-in always succeeds, scores
// and screens are only printed.
using System;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        public static LocalUser localUser
        {
            get { return user; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[PlayGames] score reported score=" + score + " board=" + board);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[PlayGames] leaderboard shown");
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[PlayGames] achievements shown");
        }

        /// <summary>
        /// Signs the local user out.
        /// </summary>
        public static void Reset()
        {
            user.authenticated = false;
        }

        public sealed class LocalUser
        {
            internal LocalUser()
            {
            }

            public bool authenticated { get; internal set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("[PlayGames] signed in");
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
