using GoogleMobileAds.Api;

/// <summary>
/// Holds the ad request made at start.
/// </summary>
public class RequestAds : Singleton<RequestAds>
{
    public AdRequest adsRequest;

    void Awake()
    {
        adsRequest = new AdRequest();
    }
}
