/*
 * Wraps a native private key that holds key bytes and an optional password. It can be built from
 * byte arrays, from another key's native object, or with no arguments. The byte-array constructors
 * pin their arrays only for the native constructor call and release the pins in finally blocks.
 * Reading goes the other way: each getter receives a GCHandle-encoded pointer to a managed byte
 * array, unwraps it and frees the handle. Dispose deletes the native object only when swigCMemOwn
 * is set, and then zeroes the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Telroren.Crypto.Pfs {
public class TelrorenPFSPrivateKey : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// This is true only when this wrapper must delete the native object. Dispose clears it before
  /// the delete and zeroes the handle afterwards, so a repeated Dispose or the finalizer skips the
  /// delete.
  /// </summary>
  protected bool swigCMemOwn;

  internal TelrorenPFSPrivateKey(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public TelrorenPFSPrivateKey(byte[] key, byte[] password) : this(SwigConstructTelrorenPFSPrivateKey(key, password), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenPFSPrivateKey(byte[] key) : this(SwigConstructTelrorenPFSPrivateKey(key), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenPFSPrivateKey() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_2(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds a new owned native key from other's native object. If other is null, getCPtr passes a
  /// zero pointer.
  /// </summary>
  public TelrorenPFSPrivateKey(TelrorenPFSPrivateKey other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_3(TelrorenPFSPrivateKey.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPFSPrivateKey obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPFSPrivateKey() {
    Dispose();
  }

  public virtual void Dispose() {
    // The instance lock stops two threads that call Dispose together from both seeing a nonzero
    // handle and deleting twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pfs_TelrorenPFSPrivateKey(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The pins keep the GC from moving the arrays during the native call. GCHandle.ToIntPtr passes
  /// the handle value, not the array's address. The finally block frees both pins whether the call
  /// returns or throws.
  /// </summary>
  private static IntPtr SwigConstructTelrorenPFSPrivateKey(byte[] key, byte[] password) {
      GCHandle key_pin = GCHandle.Alloc(key, GCHandleType.Pinned);
      GCHandle password_pin = GCHandle.Alloc(password, GCHandleType.Pinned);
      try {
        return telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_0(GCHandle.ToIntPtr(key_pin), GCHandle.ToIntPtr(password_pin));
      } finally {
        key_pin.Free();
        password_pin.Free();
      }
  }

  private static IntPtr SwigConstructTelrorenPFSPrivateKey(byte[] key) {
      GCHandle key_pin = GCHandle.Alloc(key, GCHandleType.Pinned);
      try {
        return telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_1(GCHandle.ToIntPtr(key_pin));
      } finally {
        key_pin.Free();
      }
  }

  public bool IsEmpty() {
    bool ret = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSPrivateKey_IsEmpty(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public byte[] GetKey() {
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSPrivateKey_GetKey(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // A zero pointer from native code becomes a new empty array, so in this case callers get
    // length 0 rather than null.
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    // Otherwise the pointer is a GCHandle. Its Target is taken as the array, or null if the target
    // is not a byte[]. The handle is then freed so it does not leak, and ret keeps the array
    // alive.
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

  public byte[] GetPassword() {
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSPrivateKey_GetPassword(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // This uses the same unwrapping as GetKey, including the empty-array result for a zero
    // pointer.
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

}

}
