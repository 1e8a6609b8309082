// Stand-in for the outside ad service package (not the real package): the ad service is not
// rebuilt, so a request is a plain object that nothing sends.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
}
