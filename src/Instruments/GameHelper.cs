/*
 * Static helpers: an in-place Fisher–Yates shuffle for any list, and a connectivity check that
 * tries to open a web request.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Assets.Project.Scripts.Instruments
{
    public static class GameHelper
    {
        public static IList<T> Shuffle<T>(this IList<T> list)
        {
            var rng = new System.Random();
            var n = list.Count;
            while (n > 1)
            {
                n--;
                // k ranges from 0 to n inclusive, so an element may stay in place; lists with 0 or
                // 1 items are returned unchanged.
                var k = rng.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
            return list;
        }

        public static bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (client.OpenRead("http://www.google.com"))
                    {
                        // Opening the stream counts as success; nothing is read from it.
                        return true;
                    }
                }
            }
            catch
            {
                // Any exception, such as a DNS or network failure, is reported as no connection.
                return false;
            }
        }
    }
}
