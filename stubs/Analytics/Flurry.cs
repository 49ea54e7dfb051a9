// Stand-in for the Flurry analytics SDK: nothing is sent; starting a session prints its ids.
using System;

namespace Analytics
{
    public interface IAnalytics
    {
        void StartSession(string iphoneId, string androidId);
    }

    /// <summary>
    /// In the SDK this is a MonoBehaviour singleton; here a plain object made on first use.
    /// </summary>
    public class MonoSingleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public void StartSession(string iphoneId, string androidId)
        {
            Console.WriteLine("[Flurry] session started iphoneId=" + iphoneId + " androidId=" + androidId);
        }
    }
}
