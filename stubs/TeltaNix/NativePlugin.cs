// Plain stand-in for the publisher's native ads and store bridge (NativePlugin): banners, interstitials and
// more games show nothing, no video is ever available, and a purchase is never paid, so no coins are added.
public static class NativePlugin
{
    public static void ShowBannerAd() { }

    public static void HideBannerAd() { }

    public static void ShowInsertAd() { }

    public static void ShowMoreGame() { }

    public static bool ShowVideoAd() { return false; }

    public static void IAPBuy(string productId)
    {
        System.Console.WriteLine("store: " + productId + " not paid");
    }
}
