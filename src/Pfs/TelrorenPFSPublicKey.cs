/*
 * Wraps a native public key that is built from a byte array or created empty, and exposes the
 * key's emptiness and its bytes. Construction pins the input array only for the native call.
 * GetKey unwraps a GCHandle returned by native code into a managed array. The wrapper owns native
 * memory when built through a public constructor, or through the internal one with cMemoryOwn
 * true, and Dispose or the finalizer deletes it at most once.
 */
using System;
using System.Runtime.InteropServices;

namespace Telroren.Crypto.Pfs {
public class TelrorenPFSPublicKey : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// The info classes' getters call this with cMemoryOwn false, so those key wrappers never delete
  /// native memory.
  /// </summary>
  internal TelrorenPFSPublicKey(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public TelrorenPFSPublicKey(byte[] key) : this(SwigConstructTelrorenPFSPublicKey(key), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenPFSPublicKey() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSPublicKey__SWIG_1(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPFSPublicKey obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPFSPublicKey() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pfs_TelrorenPFSPublicKey(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The pin is freed in finally, even if the native constructor throws.
  /// </summary>
  private static IntPtr SwigConstructTelrorenPFSPublicKey(byte[] key) {
      GCHandle key_pin = GCHandle.Alloc(key, GCHandleType.Pinned);
      try {
        return telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSPublicKey__SWIG_0(GCHandle.ToIntPtr(key_pin));
      } finally {
        key_pin.Free();
      }
  }

  public bool IsEmpty() {
    bool ret = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSPublicKey_IsEmpty(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// If native code returns a zero pointer, this yields an empty array. Otherwise the handle is
  /// unwrapped, its byte[] target is returned and the handle is freed.
  /// </summary>
  public byte[] GetKey() {
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSPublicKey_GetKey(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

}

}
