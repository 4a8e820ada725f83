// Stand-in for the Android game services' Status type, which Result.cs names.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
