namespace Telroren.Crypto {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Base of the ciphers: holds the recipients that encryption wraps the content key for. A derived
/// proxy clears ownership before calling Dispose here, so the native object is deleted once.
/// </summary>
public class TelrorenCipherBase : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenCipherBase(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~TelrorenCipherBase() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_TelrorenCipherBase(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Adds a recipient who decrypts with the private key of publicKey (SubjectPublicKeyInfo, PEM or
  /// DER) and finds its part of the content info by recipientId.
  /// </summary>
  public void AddKeyRecipient(byte[] recipientId, byte[] publicKey) {
    GCHandle recipientIdHandle = GCHandle.Alloc(recipientId, GCHandleType.Pinned);
    GCHandle publicKeyHandle = GCHandle.Alloc(publicKey, GCHandleType.Pinned);
    try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenCipherBase_AddKeyRecipient(swigCPtr, GCHandle.ToIntPtr(recipientIdHandle), GCHandle.ToIntPtr(publicKeyHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } finally {
      recipientIdHandle.Free();
      publicKeyHandle.Free();
    }
  }

  public void AddPasswordRecipient(byte[] pwd) {
    GCHandle pwdHandle = GCHandle.Alloc(pwd, GCHandleType.Pinned);
    try {
      telroren_crypto_netPINVOKE.telroren_crypto_TelrorenCipherBase_AddPasswordRecipient(swigCPtr, GCHandle.ToIntPtr(pwdHandle));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } finally {
      pwdHandle.Free();
    }
  }
}

}
