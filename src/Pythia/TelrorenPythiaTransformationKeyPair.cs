/*
 * Holds a native key pair object, built from caller-supplied private and public key bytes or
 * copied from another pair, and reads each key back as a managed byte array. Key bytes cross the
 * boundary as GCHandle pointers to pinned arrays, not as raw buffer addresses. Disposal follows
 * the pattern of the other wrappers: the owning instance deletes the native object once and then
 * zeroes its pointer, so later calls and the finalizer do nothing.
 */
namespace Telroren.Crypto.Pythia {

using System;
using System.Runtime.InteropServices;

public class TelrorenPythiaTransformationKeyPair : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenPythiaTransformationKeyPair(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The pinning is done in a static helper because a constructor initializer is a single
  /// expression and cannot hold the try/finally that releases the handles.
  /// </summary>
  public TelrorenPythiaTransformationKeyPair(byte[] privateKey, byte[] publicKey) : this(SwigConstructTelrorenPythiaTransformationKeyPair(privateKey, publicKey), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null argument reaches the native copy constructor as a zero pointer through getCPtr.
  /// </summary>
  public TelrorenPythiaTransformationKeyPair(TelrorenPythiaTransformationKeyPair other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair__SWIG_1(TelrorenPythiaTransformationKeyPair.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenPythiaTransformationKeyPair obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPythiaTransformationKeyPair() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Only a non-zero pointer is deleted, and only when owned; clearing the flag first keeps a
      // repeat call from deleting the object again.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  static private IntPtr SwigConstructTelrorenPythiaTransformationKeyPair(byte[] privateKey, byte[] publicKey) {
    // Both handles are freed in finally, even if the native call throws, so the pending-exception
    // check in the constructor runs only after the arrays are unpinned.
    GCHandle privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    GCHandle publicKeyHandle = GCHandle.Alloc(publicKey, GCHandleType.Pinned);
    try {
	    // GCHandle.ToIntPtr passes the handle itself, not the address of the array data, so the
	    // native side must resolve the handle to reach the bytes.
	    return telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair__SWIG_0(GCHandle.ToIntPtr(privateKeyHandle), GCHandle.ToIntPtr(publicKeyHandle));
    } finally {
      privateKeyHandle.Free();
      publicKeyHandle.Free();
    }
  }

  public byte[] PublicKey() {
    IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair_PublicKey(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // A zero result becomes an empty array rather than null, so a missing key and an empty key
    // look the same to callers.
    if(cptr == IntPtr.Zero)
	return new byte[0];
    GCHandle gchandle = GCHandle.FromIntPtr (cptr);
    byte[] retbuffer = gchandle.Target as byte[];
    // The returned handle is freed after its Target is read; the key array stays alive through
    // retbuffer.
    gchandle.Free();
    return retbuffer;
  }

  public byte[] PrivateKey() {
    IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair_PrivateKey(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if(cptr == IntPtr.Zero)
	return new byte[0];
    GCHandle gchandle = GCHandle.FromIntPtr (cptr);
    // Same unwrapping as PublicKey: read the array from the returned handle, then free the handle.
    byte[] retbuffer = gchandle.Target as byte[];
    gchandle.Free();
    return retbuffer;
  }

}

}
