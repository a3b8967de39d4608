// Stand-in for the Google Play Games services (Com.Google.Android.Gms): empty declarations of
// the types that the interfaces in src/Com/Google/Android/Gms/Common/Api/GooglePlayServices.cs name.
namespace Com.Google.Android.Gms.Common.Api
{
	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}

	public class Status
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
