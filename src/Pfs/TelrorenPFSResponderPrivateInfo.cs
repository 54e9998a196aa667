/*
 * Wraps a native responder private-info object built from an identity key, a long-term key and,
 * optionally, a one-time key. Which of the two native constructors is used depends on the number
 * of arguments. Each key is passed by its native handle, so a null key goes through as a zero
 * pointer. The getters return private-key wrappers that do not own their memory, so among these
 * objects only this wrapper's own Dispose or finalizer frees native memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Telroren.Crypto.Pfs {
public class TelrorenPFSResponderPrivateInfo : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenPFSResponderPrivateInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The three-key form calls the _SWIG_0 native constructor, and this wrapper owns the result.
  /// </summary>
  public TelrorenPFSResponderPrivateInfo(TelrorenPFSPrivateKey identityPrivateKey, TelrorenPFSPrivateKey longTermPrivateKey, TelrorenPFSPrivateKey oneTimePrivateKey) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo__SWIG_0(TelrorenPFSPrivateKey.getCPtr(identityPrivateKey), TelrorenPFSPrivateKey.getCPtr(longTermPrivateKey), TelrorenPFSPrivateKey.getCPtr(oneTimePrivateKey)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The two-key form leaves out the one-time key and calls _SWIG_1. What GetOneTimePrivateKey
  /// later returns in this case is decided by native code.
  /// </summary>
  public TelrorenPFSResponderPrivateInfo(TelrorenPFSPrivateKey identityPrivateKey, TelrorenPFSPrivateKey longTermPrivateKey) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo__SWIG_1(TelrorenPFSPrivateKey.getCPtr(identityPrivateKey), TelrorenPFSPrivateKey.getCPtr(longTermPrivateKey)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPFSResponderPrivateInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPFSResponderPrivateInfo() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock and the zero-handle check make every call after the first do nothing but
    // SuppressFinalize.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TelrorenPFSPrivateKey GetIdentityPrivateKey() {
    // The wrapper is created with cMemoryOwn false, so disposing it only clears its handle and
    // never deletes the native key.
    TelrorenPFSPrivateKey ret = new TelrorenPFSPrivateKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo_GetIdentityPrivateKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TelrorenPFSPrivateKey GetLongTermPrivateKey() {
    TelrorenPFSPrivateKey ret = new TelrorenPFSPrivateKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo_GetLongTermPrivateKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is wrapped the same non-owning way as the other two getters, and a pending native
  /// exception is thrown before it is returned.
  /// </summary>
  public TelrorenPFSPrivateKey GetOneTimePrivateKey() {
    TelrorenPFSPrivateKey ret = new TelrorenPFSPrivateKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo_GetOneTimePrivateKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
