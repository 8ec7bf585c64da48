// Stand-in for the ad service's UI manager (AdMob): an ad service is not rebuilt here. It shows no
// ad; it prints that an interstitial was requested and counts the requests.
public class AdMobUIManager
{
    static readonly AdMobUIManager instance = new AdMobUIManager();
    public int interstitialRequests;

    public static AdMobUIManager sharedInstace() => instance;

    public void showInterstital()
    {
        interstitialRequests++;
        System.Console.WriteLine("[ad stand-in] an interstitial ad was requested; none is shown");
    }
}
