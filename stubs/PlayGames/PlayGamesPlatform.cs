// Stand-in for Google Play Games' platform entry point: activating it only prints.
using System;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate()
        {
            Console.WriteLine("[PlayGames] activated");
        }
    }
}
