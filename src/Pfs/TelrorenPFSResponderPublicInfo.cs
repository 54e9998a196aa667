/*
 * Wraps a native responder public-info object built from an identity public key, a long-term
 * public key and, optionally, a one-time public key. Each key is handed over by its native handle,
 * so a null key reaches native code as a zero pointer. The getters return public-key wrappers that
 * do not own their native memory. Dispose or the finalizer deletes only this info object, and only
 * when it owns that object.
 */
using System;
using System.Runtime.InteropServices;

namespace Telroren.Crypto.Pfs {
public class TelrorenPFSResponderPublicInfo : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenPFSResponderPublicInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The three-key form calls the _SWIG_0 native constructor, and the new native object is owned by
  /// this wrapper.
  /// </summary>
  public TelrorenPFSResponderPublicInfo(TelrorenPFSPublicKey identityPublicKey, TelrorenPFSPublicKey longTermPublicKey, TelrorenPFSPublicKey oneTimePublicKey) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSResponderPublicInfo__SWIG_0(TelrorenPFSPublicKey.getCPtr(identityPublicKey), TelrorenPFSPublicKey.getCPtr(longTermPublicKey), TelrorenPFSPublicKey.getCPtr(oneTimePublicKey)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The two-key form calls _SWIG_1 without a one-time key. The content of GetOneTimePublicKey's
  /// result in this case is left to native code.
  /// </summary>
  public TelrorenPFSResponderPublicInfo(TelrorenPFSPublicKey identityPublicKey, TelrorenPFSPublicKey longTermPublicKey) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSResponderPublicInfo__SWIG_1(TelrorenPFSPublicKey.getCPtr(identityPublicKey), TelrorenPFSPublicKey.getCPtr(longTermPublicKey)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPFSResponderPublicInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPFSResponderPublicInfo() {
    Dispose();
  }

  public virtual void Dispose() {
    // Owned memory is deleted once, and the handle is zeroed even when not owned, so later native
    // calls receive a zero pointer.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pfs_TelrorenPFSResponderPublicInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TelrorenPFSPublicKey GetIdentityPublicKey() {
    // The key wrapper is created non-owning, so disposing it never triggers the native delete for
    // the key.
    TelrorenPFSPublicKey ret = new TelrorenPFSPublicKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSResponderPublicInfo_GetIdentityPublicKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TelrorenPFSPublicKey GetLongTermPublicKey() {
    TelrorenPFSPublicKey ret = new TelrorenPFSPublicKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSResponderPublicInfo_GetLongTermPublicKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This follows the same non-owning pattern, and a pending native exception takes precedence over
  /// the returned wrapper.
  /// </summary>
  public TelrorenPFSPublicKey GetOneTimePublicKey() {
    TelrorenPFSPublicKey ret = new TelrorenPFSPublicKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSResponderPublicInfo_GetOneTimePublicKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
