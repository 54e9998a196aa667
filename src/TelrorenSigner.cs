/*
 * Signs or verifies a whole message in one call through a native signer, subclassing
 * TelrorenSignerBase over the same native object through an upcast pointer. Sign takes the data
 * and private key, with an optional password, and returns the signature bytes. Verify takes the
 * data, signature and public key and returns the native result. Each array is pinned as a GCHandle
 * only for its single call and freed in finally. No state is kept between calls beyond the native
 * pointer.
 */
namespace Telroren.Crypto {

using System;
using System.Runtime.InteropServices;

public class TelrorenSigner : TelrorenSignerBase {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class gets the upcast pointer, and this class keeps the original pointer for its own
  /// Sign and Verify entry points.
  /// </summary>
  internal TelrorenSigner(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSigner_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The enum crosses as its int value, so member values must agree with the native numbering.
  /// </summary>
  public TelrorenSigner(Telroren.Crypto.Foundation.TelrorenHash.Algorithm hashAlgorithm) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_TelrorenSigner__SWIG_0((int)hashAlgorithm), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenSigner() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_TelrorenSigner__SWIG_1(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenSigner obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenSigner() {
    Dispose();
  }

  /// <summary>
  /// Because the ownership flag is inherited, clearing it here means it is already false when
  /// base.Dispose runs on the same native object.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_TelrorenSigner(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public byte[] Sign(byte[] data, byte[] privateKey, byte[] privateKeyPassword) {
    // Three handles are allocated up front, and all three are freed in finally whether the call
    // returns, throws, or yields a zero result.
    var dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
    var privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    var privateKeyPasswordHandle = GCHandle.Alloc(privateKeyPassword, GCHandleType.Pinned);
    try {
	IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSigner_Sign__SWIG_0(swigCPtr, GCHandle.ToIntPtr(dataHandle), GCHandle.ToIntPtr(privateKeyHandle), GCHandle.ToIntPtr(privateKeyPasswordHandle));
	if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
	// A zero result gives an empty array rather than null.
	if(cptr == IntPtr.Zero)
	    return new byte[0];
	GCHandle gchandle = GCHandle.FromIntPtr (cptr);
	// The signature array is read from the returned handle before that handle is freed.
	byte[] retbuffer = gchandle.Target as byte[];
	gchandle.Free();
	return retbuffer;
    } finally {
      dataHandle.Free();
      privateKeyHandle.Free();
      privateKeyPasswordHandle.Free();
    }
  }

  /// <summary>
  /// Same as the three-argument overload without a password, using a separate native entry point.
  /// </summary>
  public byte[] Sign(byte[] data, byte[] privateKey) {
    var dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
    var privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    try {
      IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSigner_Sign__SWIG_1(swigCPtr, GCHandle.ToIntPtr(dataHandle), GCHandle.ToIntPtr(privateKeyHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      if(cptr == IntPtr.Zero)
	  return new byte[0];
      GCHandle gchandle = GCHandle.FromIntPtr (cptr);
      byte[] retbuffer = gchandle.Target as byte[];
      gchandle.Free();
      return retbuffer;
    } finally {
      dataHandle.Free();
      privateKeyHandle.Free();
    }
  }

  public bool Verify(byte[] data, byte[] sign, byte[] publicKey) {
    // All three inputs stay pinned only while the native verification runs and are freed in
    // finally.
    var dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
    var signHandle = GCHandle.Alloc(sign, GCHandleType.Pinned);
    var publicKeyHandle = GCHandle.Alloc(publicKey, GCHandleType.Pinned);
    try {
      bool ret = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSigner_Verify(swigCPtr, GCHandle.ToIntPtr(dataHandle), GCHandle.ToIntPtr(signHandle), GCHandle.ToIntPtr(publicKeyHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      // The native boolean is returned unchanged once no pending exception is found.
      return ret;
    } finally {
      dataHandle.Free();
      signHandle.Free();
      publicKeyHandle.Free();
    }
  }

}

}
