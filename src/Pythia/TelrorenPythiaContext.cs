/*
 * Owns a native context object that has no operations of its own here: it can only be created,
 * copied from another context, and released.
 */
namespace Telroren.Crypto.Pythia {

using System;

public class TelrorenPythiaContext : IDisposable {
  /// <summary>
  /// Zeroed by Dispose. getCPtr hands this handle to native calls, or a zero handle for a null
  /// context.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenPythiaContext(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public TelrorenPythiaContext() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaContext__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenPythiaContext(TelrorenPythiaContext other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaContext__SWIG_1(TelrorenPythiaContext.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(TelrorenPythiaContext obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPythiaContext() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native context only if this wrapper owns it. Ownership is cleared first, so a
  /// second call does nothing, and the finalizer is suppressed on every call.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pythia_TelrorenPythiaContext(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
