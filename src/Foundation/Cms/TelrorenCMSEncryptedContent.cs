/*
 * Wraps a native CMS encrypted-content object holding two byte arrays: a content-encryption
 * algorithm and the encrypted content. Both properties pass arrays through GCHandle pointers.
 * Setters pin the caller's array for one native call, and getters turn a returned handle back into
 * its managed array and free that handle. Owned instances come from the public constructors, while
 * TelrorenCMSEnvelopedData.EncryptedContent builds borrowed ones through the internal constructor.
 * Dispose locks the instance and releases an owned native object only while the handle is nonzero.
 */
namespace Telroren.Crypto.Foundation.Cms {

using System;
using System.Runtime.InteropServices;

public class TelrorenCMSEncryptedContent : Telroren.Crypto.Foundation.Asn1.TelrorenAsn1Compatible {
  private HandleRef swigCPtr;

  /// <summary>
  /// With cMemoryOwn false this is a borrowed view: Dispose then clears the handle without deleting
  /// the native object.
  /// </summary>
  internal TelrorenCMSEncryptedContent(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public byte[] ContentEncryptionAlgorithm {
    set {
      // The GCHandle pointer, not the array's address, is passed. It is freed in finally whether
      // or not the native call threw.
      GCHandle pinnedValue = GCHandle.Alloc(value, GCHandleType.Pinned);
      try {
        telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_ContentEncryptionAlgorithm_set(swigCPtr, GCHandle.ToIntPtr(pinnedValue));
        if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      } finally { pinnedValue.Free(); }
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_ContentEncryptionAlgorithm_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      // A zero pointer comes back as a new empty array, so callers cannot tell it apart from a
      // stored zero-length array.
      if (cPtr == System.IntPtr.Zero) {
        return new byte[0];
      }
      GCHandle pinnedDotnetByteArray = GCHandle.FromIntPtr(cPtr);
      byte[] swigCArray = pinnedDotnetByteArray.Target as byte[];
      pinnedDotnetByteArray.Free();
      return swigCArray;
    } 
  }

  public byte[] EncryptedContent {
    set {
      GCHandle pinnedValue = GCHandle.Alloc(value, GCHandleType.Pinned);
      try {
        telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_EncryptedContent_set(swigCPtr, GCHandle.ToIntPtr(pinnedValue));
        if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      } finally { pinnedValue.Free(); }
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_EncryptedContent_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      if (cPtr == System.IntPtr.Zero) {
        return new byte[0];
      }
      // Target is read before Free, because a freed handle no longer gives access to the array.
      GCHandle pinnedDotnetByteArray = GCHandle.FromIntPtr(cPtr);
      byte[] swigCArray = pinnedDotnetByteArray.Target as byte[];
      pinnedDotnetByteArray.Free();
      return swigCArray;
    } 
  }

  public TelrorenCMSEncryptedContent() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenCMSEncryptedContent(TelrorenCMSEncryptedContent other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent__SWIG_1(TelrorenCMSEncryptedContent.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenCMSEncryptedContent obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenCMSEncryptedContent() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // A zero handle means Dispose already ran. The body is then skipped, but finalization is
      // still suppressed and base.Dispose still runs.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
