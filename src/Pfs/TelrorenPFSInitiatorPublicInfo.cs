/*
 * Wraps a native initiator public-info object that holds an identity public key and an ephemeral
 * public key, and reaches it through a handle passed to telroren_crypto_netPINVOKE. The public
 * constructor builds the native object from two key wrappers and owns it, while the internal
 * constructor adopts an existing pointer with ownership chosen by the caller. Both getters return
 * new key wrappers that do not own their native memory. Dispose or the finalizer deletes the
 * native object at most once.
 */
using System;
using System.Runtime.InteropServices;

namespace Telroren.Crypto.Pfs {
public class TelrorenPFSInitiatorPublicInfo : IDisposable {
  /// <summary>
  /// HandleRef ties the native pointer to this wrapper, so the wrapper stays reachable for as long
  /// as each native call runs.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenPFSInitiatorPublicInfo(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// getCPtr turns a null key into a zero pointer. If an exception is pending after the native
  /// constructor, it is thrown here, after this(...) has already stored the owned pointer.
  /// </summary>
  public TelrorenPFSInitiatorPublicInfo(TelrorenPFSPublicKey identityPublicKey, TelrorenPFSPublicKey ephemeralPublicKey) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo(TelrorenPFSPublicKey.getCPtr(identityPublicKey), TelrorenPFSPublicKey.getCPtr(ephemeralPublicKey)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPFSInitiatorPublicInfo obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPFSInitiatorPublicInfo() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public TelrorenPFSPublicKey GetIdentityPublicKey() {
    // The wrapper is created with cMemoryOwn false, so disposing the returned key only clears its
    // handle and never calls the native delete.
    TelrorenPFSPublicKey ret = new TelrorenPFSPublicKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo_GetIdentityPublicKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public TelrorenPFSPublicKey GetEphemeralPublicKey() {
    TelrorenPFSPublicKey ret = new TelrorenPFSPublicKey(telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo_GetEphemeralPublicKey(swigCPtr), false);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
