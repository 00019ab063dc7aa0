// Stand-in for the mobile ads SDK's AdSize: the client interfaces name it, nothing calls it.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
}
