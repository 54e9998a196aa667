/*
 * Wraps a native custom-parameters object in a disposable proxy that deletes it through the
 * P/Invoke class only while the proxy owns the pointer; the public constructor creates an owned
 * object, and getCPtr lets other proxies pass it on, with null becoming IntPtr.Zero.
 */
namespace Telroren.Crypto.Foundation.Cms {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Custom parameters of a content info. The getter of TelrorenCMSContentInfo.CustomParams wraps a
/// view into its owner with ownership off.
/// </summary>
public class TelrorenCustomParams : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenCustomParams(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public TelrorenCustomParams() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCustomParams(), true) {
    // A construction error is thrown after the handle is stored, so the finalizer still deletes
    // any pointer that was returned.
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenCustomParams obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenCustomParams() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_cms_TelrorenCustomParams(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}

}
