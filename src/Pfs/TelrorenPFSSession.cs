/*
 * Wraps a native session that holds an identifier, encryption and decryption secret keys, and
 * additional data, each supplied and read as a byte array. The four-array constructor pins all
 * four inputs only for a single native call and frees every pin in finally, while the default
 * constructor creates a session with no inputs. Each getter receives a GCHandle-encoded pointer
 * from native code, turns it into a managed array and frees the handle. The wrapper owns a session
 * it builds through a public constructor, and Dispose or the finalizer deletes it once.
 */
using System;
using System.Runtime.InteropServices;

namespace Telroren.Crypto.Pfs {
public class TelrorenPFSSession : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Only an owning wrapper calls the native delete. The flag is cleared before deleting, so the
  /// delete cannot run twice.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// This adopts an existing native pointer. Passing cMemoryOwn false leaves deleting it to whoever
  /// created it.
  /// </summary>
  internal TelrorenPFSSession(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public TelrorenPFSSession() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSSession__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// All four arrays are pinned and passed in one call. Any exception pending from that call is
  /// thrown only after this wrapper has taken ownership.
  /// </summary>
  public TelrorenPFSSession(byte[] identifier, byte[] encryptionSecretKey, byte[] decryptionSecretKey, byte[] additionalData) : this(SwigConstructTelrorenPFSSession(identifier, encryptionSecretKey, decryptionSecretKey, additionalData), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPFSSession obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPFSSession() {
    Dispose();
  }

  public virtual void Dispose() {
    // The instance lock keeps concurrent Dispose calls from deleting the same session twice.
    // SuppressFinalize runs on every call.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pfs_TelrorenPFSSession(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  private static IntPtr SwigConstructTelrorenPFSSession(byte[] identifier, byte[] encryptionSecretKey, byte[] decryptionSecretKey, byte[] additionalData) {
      // Each pin stops the GC from moving its array while native code uses it, and
      // GCHandle.ToIntPtr passes the handle value rather than the array's address.
      GCHandle identifier_pin = GCHandle.Alloc(identifier, GCHandleType.Pinned);
      GCHandle encryptionSecretKey_pin = GCHandle.Alloc(encryptionSecretKey, GCHandleType.Pinned);
      GCHandle decryptionSecretKey_pin = GCHandle.Alloc(decryptionSecretKey, GCHandleType.Pinned);
      GCHandle additionalData_pin = GCHandle.Alloc(additionalData, GCHandleType.Pinned);
      try {
        return telroren_crypto_netPINVOKE.new_telroren_crypto_pfs_TelrorenPFSSession__SWIG_1(GCHandle.ToIntPtr(identifier_pin), GCHandle.ToIntPtr(encryptionSecretKey_pin), GCHandle.ToIntPtr(decryptionSecretKey_pin), GCHandle.ToIntPtr(additionalData_pin));
      } finally {
        identifier_pin.Free();
        encryptionSecretKey_pin.Free();
        decryptionSecretKey_pin.Free();
        additionalData_pin.Free();
      }
  }

  /// <summary>
  /// A pending native exception is thrown before the result is returned, so a failed check never
  /// reports false.
  /// </summary>
  public bool IsEmpty() {
    bool ret = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSSession_IsEmpty(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public byte[] GetIdentifier() {
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSSession_GetIdentifier(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // A zero pointer yields a new empty array rather than null.
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    // The pointer is a GCHandle. Its byte[] Target becomes the result, or null if the target is
    // some other type, and the handle is freed so it does not leak.
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

  public byte[] GetEncryptionSecretKey() {
    // This uses the same zero-pointer and handle-unwrapping steps as GetIdentifier.
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSSession_GetEncryptionSecretKey(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

  public byte[] GetDecryptionSecretKey() {
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSSession_GetDecryptionSecretKey(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

  /// <summary>
  /// This is unwrapped exactly like the other three getters, so a zero pointer here also gives an
  /// empty array.
  /// </summary>
  public byte[] GetAdditionalData() {
    IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_pfs_TelrorenPFSSession_GetAdditionalData(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (cPtr == System.IntPtr.Zero) return new byte[0];
    GCHandle gch = GCHandle.FromIntPtr(cPtr);
    byte[] ret = gch.Target as byte[];
    gch.Free();
    return ret;
  }

}

}
