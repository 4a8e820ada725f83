/*
 * Declares a result type whose status is read through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api {
  public partial interface Result {
    global::Com.Google.Android.Gms.Common.Api.Status getStatus();
    
  }
}
