/*
 * Wraps a native CMS key-transport recipient made of three byte arrays: a recipient identifier, a
 * key-encryption algorithm and an encrypted key. Each property is a pair of native calls. The
 * setter pins the caller's array for the length of one call and passes its GCHandle pointer. The
 * getter turns a returned GCHandle pointer back into a managed array, or gives an empty array for
 * a zero pointer. TelrorenCMSEnvelopedData keeps a native vector of this type, exposed only
 * through an opaque wrapper. Dispose deletes the native object only when this wrapper owns it.
 */
namespace Telroren.Crypto.Foundation.Cms {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Derives from TelrorenAsn1Compatible and passes it the upcast native pointer along with the
/// ownership flag.
/// </summary>
public class TelrorenCMSKeyTransRecipient : Telroren.Crypto.Foundation.Asn1.TelrorenAsn1Compatible {
  private HandleRef swigCPtr;

  internal TelrorenCMSKeyTransRecipient(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public byte[] RecipientIdentifier {
    set {
      // Released in finally so an exception from the native call cannot leave the array pinned.
      GCHandle pinnedValue = GCHandle.Alloc(value, GCHandleType.Pinned);
      try {
        telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_RecipientIdentifier_set(swigCPtr, GCHandle.ToIntPtr(pinnedValue));
        if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      } finally { pinnedValue.Free(); }
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_RecipientIdentifier_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      // A zero pointer yields a new empty array rather than null.
      if (cPtr == System.IntPtr.Zero) {
        return new byte[0];
      }
      GCHandle pinnedDotnetByteArray = GCHandle.FromIntPtr(cPtr);
      byte[] swigCArray = pinnedDotnetByteArray.Target as byte[];
      pinnedDotnetByteArray.Free();
      return swigCArray;
    } 
  }

  public byte[] KeyEncryptionAlgorithm {
    set {
      GCHandle pinnedValue = GCHandle.Alloc(value, GCHandleType.Pinned);
      try {
        telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_KeyEncryptionAlgorithm_set(swigCPtr, GCHandle.ToIntPtr(pinnedValue));
        if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      } finally { pinnedValue.Free(); }
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_KeyEncryptionAlgorithm_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      if (cPtr == System.IntPtr.Zero) {
        return new byte[0];
      }
      GCHandle pinnedDotnetByteArray = GCHandle.FromIntPtr(cPtr);
      byte[] swigCArray = pinnedDotnetByteArray.Target as byte[];
      pinnedDotnetByteArray.Free();
      return swigCArray;
    } 
  }

  public byte[] EncryptedKey {
    set {
      GCHandle pinnedValue = GCHandle.Alloc(value, GCHandleType.Pinned);
      try {
        telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_EncryptedKey_set(swigCPtr, GCHandle.ToIntPtr(pinnedValue));
        if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      } finally { pinnedValue.Free(); }
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_EncryptedKey_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      // Checked only after the pending-exception test, so a native failure throws before the zero
      // case is considered.
      if (cPtr == System.IntPtr.Zero) {
        return new byte[0];
      }
      GCHandle pinnedDotnetByteArray = GCHandle.FromIntPtr(cPtr);
      // Target is read before Free; after Free the handle may not be used again.
      byte[] swigCArray = pinnedDotnetByteArray.Target as byte[];
      pinnedDotnetByteArray.Free();
      return swigCArray;
    } 
  }

  public TelrorenCMSKeyTransRecipient() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds an owned native object from other through native code, so the copy's ownership flag is
  /// independent of other's.
  /// </summary>
  public TelrorenCMSKeyTransRecipient(TelrorenCMSKeyTransRecipient other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient__SWIG_1(TelrorenCMSKeyTransRecipient.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenCMSKeyTransRecipient obj) {
    // Null gives a zero HandleRef with no wrapper attached.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer runs the same Dispose, which suppresses finalization so it runs at most once per
  /// instance.
  /// </summary>
  ~TelrorenCMSKeyTransRecipient() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // After the first Dispose the handle is zero, so repeated calls skip deletion but still call
      // base.Dispose.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
