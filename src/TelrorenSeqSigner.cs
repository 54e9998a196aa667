/*
 * Signs or verifies data supplied in pieces to a native signer, subclassing TelrorenSignerBase
 * over the same native object through an upcast pointer. StartSigning or StartVerifying selects
 * the mode, Update passes each chunk, and Sign or Verify supplies the key. In verify mode the
 * signature is given up front and Verify takes only the public key. The managed side keeps no
 * state beyond the pointer, so call order is not enforced here. Every array argument is pinned as
 * a GCHandle for the duration of one native call and freed in finally.
 */
namespace Telroren.Crypto {

using System;
using System.Runtime.InteropServices;

public class TelrorenSeqSigner : TelrorenSignerBase {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the upcast pointer, and this class keeps the original pointer for the
  /// signer's own entry points.
  /// </summary>
  internal TelrorenSeqSigner(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The enum is passed as its int value, so its members have to match the numbering the native
  /// constructor expects.
  /// </summary>
  public TelrorenSeqSigner(Telroren.Crypto.Foundation.TelrorenHash.Algorithm hashAlgorithm) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_TelrorenSeqSigner__SWIG_0((int)hashAlgorithm), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The parameterless form calls a separate native constructor and passes no algorithm from the
  /// managed side.
  /// </summary>
  public TelrorenSeqSigner() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_TelrorenSeqSigner__SWIG_1(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenSeqSigner obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenSeqSigner() {
    Dispose();
  }

  /// <summary>
  /// The inherited ownership flag is cleared before the delete, so it is already false when
  /// base.Dispose runs afterwards.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_TelrorenSeqSigner(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public void StartSigning() {
    telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_StartSigning(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public void StartVerifying(byte[] signature) {
     // The expected signature is supplied here, not at Verify, and it is pinned only while this
     // call runs.
     var signatureHandle = GCHandle.Alloc(signature, GCHandleType.Pinned);
     try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_StartVerifying(swigCPtr, GCHandle.ToIntPtr(signatureHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
     } finally {
      signatureHandle.Free();
     }
  }

  public void Update(byte[] data) {
    // Each chunk is unpinned as soon as the call returns, so the native side must consume or copy
    // it during the call.
    var dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
    try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_Update(swigCPtr, GCHandle.ToIntPtr(dataHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } finally {
      dataHandle.Free();
    }
  }

  public byte[] Sign(byte[] privateKey, byte[] privateKeyPassword) {
    // Both handles are freed in finally after the result handle has been unwrapped, including when
    // the pending-exception check throws.
    var privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    var privateKeyPasswordHandle = GCHandle.Alloc(privateKeyPassword, GCHandleType.Pinned);
    try {
      IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_Sign__SWIG_0(swigCPtr, GCHandle.ToIntPtr(privateKeyHandle), GCHandle.ToIntPtr(privateKeyPasswordHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      // A zero result is returned as an empty array, so an empty signature is how callers see that
      // case.
      if(cptr == IntPtr.Zero)
	  return new byte[0];
      GCHandle gchandle = GCHandle.FromIntPtr (cptr);
      // Target is read before Free; after that, the signature array stays reachable only through
      // retbuffer.
      byte[] retbuffer = gchandle.Target as byte[];
      gchandle.Free();
      return retbuffer;
    } finally {
      privateKeyHandle.Free();
      privateKeyPasswordHandle.Free();
    }
  }

  /// <summary>
  /// Same as the two-argument overload but without a password, using a separate native entry point.
  /// </summary>
  public byte[] Sign(byte[] privateKey) {
    var privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    try {
      IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_Sign__SWIG_1(swigCPtr, GCHandle.ToIntPtr(privateKeyHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      if(cptr == IntPtr.Zero)
	  return new byte[0];
      GCHandle gchandle = GCHandle.FromIntPtr (cptr);
      byte[] retbuffer = gchandle.Target as byte[];
      gchandle.Free();
      return retbuffer;
    } finally {
      privateKeyHandle.Free();
    }
  }

  /// <summary>
  /// The result is the native boolean, passed through unchanged after the pending-exception check.
  /// </summary>
  public bool Verify(byte[] publicKey) {
    var publicKeyHandle = GCHandle.Alloc(publicKey, GCHandleType.Pinned);
    try {
      bool ret = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqSigner_Verify(swigCPtr, GCHandle.ToIntPtr(publicKeyHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } finally {
      publicKeyHandle.Free();
    }
  }

}

}
