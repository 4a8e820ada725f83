/*
 * Declares a callback invoked with a result bound to the Result interface.
 */
namespace Com.Google.Android.Gms.Common.Api {
  public partial interface ResultCallback<R> where R : global::Com.Google.Android.Gms.Common.Api.Result {
    void onResult(R arg_Result_1);
    
  }
}
