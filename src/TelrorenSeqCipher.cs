/*
 * Drives a native sequential cipher through separate start, process and finish calls, subclassing
 * TelrorenCipherBase over the same native object. The wrapper stores nothing but the native
 * pointer, so it does not check any order the native object needs between StartEncryption or a
 * StartDecryption overload, repeated Process calls and Finish. Each input array is pinned only for
 * the length of its call and freed in finally. Each byte result comes back as a GCHandle to a
 * managed array, which is unwrapped and freed, and a zero result becomes an empty array.
 */
namespace Telroren.Crypto {

using System;
using System.Runtime.InteropServices;

public class TelrorenSeqCipher : TelrorenCipherBase {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer converted by the upcast call, while this class keeps the
  /// original pointer for its own entry points.
  /// </summary>
  internal TelrorenSeqCipher(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Native construction runs in the initializer, before this body checks for a pending exception.
  /// </summary>
  public TelrorenSeqCipher() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_TelrorenSeqCipher(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenSeqCipher obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenSeqCipher() {
    Dispose();
  }

  /// <summary>
  /// swigCMemOwn is inherited from the base class, so it is already false when base.Dispose runs
  /// after this class has deleted the native object.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_TelrorenSeqCipher(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public byte[] StartEncryption() {
    // The result may be zero, which is returned as an empty array rather than null.
    IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_StartEncryption(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if(cptr == IntPtr.Zero)
	return new byte[0];
    GCHandle gchandle = GCHandle.FromIntPtr (cptr);
    byte[] retbuffer = gchandle.Target as byte[];
    gchandle.Free();
    return retbuffer;
  }

  public void StartDecryptionWithKey(byte[] recipientId, byte[] privateKey, byte[] privateKeyPassword) {
    // All three arrays are pinned before the call, and the finally block frees every handle even
    // when the pending-exception check throws.
    GCHandle recipientIdHandle = GCHandle.Alloc(recipientId, GCHandleType.Pinned);
    GCHandle privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    GCHandle privateKeyPasswordHandle = GCHandle.Alloc(privateKeyPassword, GCHandleType.Pinned);
    try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_StartDecryptionWithKey__SWIG_0(swigCPtr, GCHandle.ToIntPtr(recipientIdHandle), GCHandle.ToIntPtr(privateKeyHandle), GCHandle.ToIntPtr(privateKeyPasswordHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } finally {
      recipientIdHandle.Free();
      privateKeyHandle.Free();
      privateKeyPasswordHandle.Free();
    }
  }

  /// <summary>
  /// Same as the three-argument overload but without a password, using a separate native entry
  /// point.
  /// </summary>
  public void StartDecryptionWithKey(byte[] recipientId, byte[] privateKey) {
    GCHandle recipientIdHandle = GCHandle.Alloc(recipientId, GCHandleType.Pinned);
    GCHandle privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);
    try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_StartDecryptionWithKey__SWIG_1(swigCPtr, GCHandle.ToIntPtr(recipientIdHandle), GCHandle.ToIntPtr(privateKeyHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } finally {
      recipientIdHandle.Free();
      privateKeyHandle.Free();
    }
  }

  public void StartDecryptionWithPassword(byte[] pwd) {
    // The password array is unpinned in finally whether the call succeeds or throws.
    GCHandle pwdHandle = GCHandle.Alloc(pwd, GCHandleType.Pinned);
    try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_StartDecryptionWithPassword(swigCPtr, GCHandle.ToIntPtr(pwdHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } finally {
      pwdHandle.Free();
    }
  }

  public byte[] Process(byte[] data) {
    // The input chunk stays pinned only until this method returns; the native side must not keep
    // the handle after the call.
    var dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
    try {
	IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_Process(swigCPtr, GCHandle.ToIntPtr(dataHandle));
	if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
	if(cptr == IntPtr.Zero)
	    return new byte[0];
	GCHandle gchandle= GCHandle.FromIntPtr (cptr);
	// Target is read before the returned handle is freed; reading it afterwards would fail because
	// the handle would no longer be valid.
	byte[] retbuffer = gchandle.Target as byte[]; 
	gchandle.Free();
	return retbuffer;
    } finally {
      dataHandle.Free();
    }
  }

  public byte[] Finish() {
    // Finish takes no input and unwraps its result the same way as Process, with zero giving an
    // empty array.
    IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_TelrorenSeqCipher_Finish(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if(cptr == IntPtr.Zero)
	return new byte[0];
    GCHandle gchandle = GCHandle.FromIntPtr (cptr);
    byte[] retbuffer = gchandle.Target as byte[];
    gchandle.Free();
    return retbuffer;
  }

}

}
