// Stand-in for Ultimate Mobile's share sheet and rate prompt: nothing is shown; each call prints
// what the user would see.
using System;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message)
    {
        Console.WriteLine("[Share] caption=" + caption + " message=" + message);
    }
}

public class MobileNativeRateUs
{
    private readonly string title;
    private readonly string message;
    private string androidAppUrl;

    public MobileNativeRateUs(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    /// <summary>
    /// Only the iOS store uses the Apple id, and this stand-in opens no store, so it is ignored.
    /// </summary>
    public void SetAppleId(string appleId)
    {
    }

    public void SetAndroidAppUrl(string url)
    {
        androidAppUrl = url;
    }

    public void Start()
    {
        Console.WriteLine("[RateUs] prompt title=\"" + title + "\" message=\"" + message + "\" url=" + androidAppUrl);
    }
}
