// Stand-in for the Heyzap ads SDK: no ads are shown; each call prints what it did.
using System;
using System.Collections.Generic;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 8;

    public static void start(string id, int flags)
    {
        Console.WriteLine("[Heyzap] start id=" + id + " flags=" + flags);
    }
}

/// <summary>
/// Rewarded videos: fetch() makes a tag's video available at once, show() uses it up.
/// </summary>
public static class HZIncentivizedAd
{
    public delegate void AdDisplayListener(string adState, string adTag);

    private static readonly List<AdDisplayListener> listeners = new List<AdDisplayListener>();
    private static readonly HashSet<string> availableTags = new HashSet<string>();

    public static void addDisplayListener(AdDisplayListener listener)
    {
        listeners.Add(listener);
    }

    public static void fetch(string tag)
    {
        availableTags.Add(tag);
        Console.WriteLine("[Heyzap] rewarded video fetched tag=" + tag);
    }

    public static bool isAvailable(string tag)
    {
        return availableTags.Contains(tag);
    }

    public static void show(string tag)
    {
        if (!availableTags.Contains(tag))
        {
            Console.WriteLine("[Heyzap] rewarded video not shown tag=" + tag + ": none fetched");
            return;
        }
        // Used up before the listeners run, since a listener may fetch the next video.
        availableTags.Remove(tag);
        Console.WriteLine("[Heyzap] rewarded video shown tag=" + tag);
        // A copy, so a listener that adds a listener does not break the loop.
        foreach (AdDisplayListener listener in listeners.ToArray())
        {
            listener("incentivized_result_complete", tag);
        }
    }

    public static void Reset()
    {
        listeners.Clear();
        availableTags.Clear();
    }
}

public static class HZBannerAd
{
    public delegate void AdDisplayListener(string adState, string adTag);

    public const string POSITION_BOTTOM = "bottom";

    private static AdDisplayListener displayListener;
    private static bool shown;

    public static void setDisplayListener(AdDisplayListener listener)
    {
        displayListener = listener;
    }

    public static void show(string position)
    {
        shown = true;
        Console.WriteLine("[Heyzap] banner shown at " + position);
        AdDisplayListener listener = displayListener;
        if (listener != null)
        {
            listener("loaded", "");
        }
    }

    public static void hide()
    {
        Console.WriteLine(shown ? "[Heyzap] banner hidden" : "[Heyzap] banner hidden (none was shown)");
        shown = false;
    }

    public static void Reset()
    {
        displayListener = null;
        shown = false;
    }
}

public static class HZInterstitialAd
{
    public delegate void AdDisplayListener(string adState, string adTag);

    private static AdDisplayListener displayListener;

    public static void setDisplayListener(AdDisplayListener listener)
    {
        displayListener = listener;
    }

    public static void show(string tag)
    {
        Console.WriteLine("[Heyzap] interstitial shown tag=" + tag);
        AdDisplayListener listener = displayListener;
        if (listener != null)
        {
            listener("show", tag);
        }
    }

    public static void Reset()
    {
        displayListener = null;
    }
}
