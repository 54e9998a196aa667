/*
 * Wraps a native CMS content object that carries a content-type code and a byte payload. Each
 * constructor and property access calls into native code through telroren_crypto_netPINVOKE, then
 * rethrows any exception the native side left pending. Public constructors create an owned native
 * object, while the internal constructor can also wrap a borrowed one. Byte arrays cross the
 * boundary as GCHandle pointers in both directions. Dispose, also run by the finalizer, deletes an
 * owned native object at most once.
 */
namespace Telroren.Crypto.Foundation.Cms {

using System;
using System.Runtime.InteropServices;

public class TelrorenCMSContent : Telroren.Crypto.Foundation.Asn1.TelrorenAsn1Compatible {
  /// <summary>
  /// Pointer to this type's native object, kept as given. The base class receives the upcast form
  /// instead, and getCPtr hands this field to other wrappers.
  /// </summary>
  private HandleRef swigCPtr;

  internal TelrorenCMSContent(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContent_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Sent to and read from native code as the plain int value, so these numbers must stay as they
  /// are.
  /// </summary>
  public enum Type {
    Data = 0,
    SignedData = 1,
    EnvelopedData = 2,
    DigestedData = 3,
    EncryptedData = 4,
    AuthenticatedData = 5,
    SignedAndEnvelopedData = 6,
    DataWithAttributes = 7,
    EncryptedPrivateKeyInfo = 8
  }

  public Type ContentType {
    set {
      telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContent_ContentType_set(swigCPtr, (int)value);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      // An int outside 0 to 8 still casts without error, giving a Type with no named member.
      Type ret = (Type)telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContent_ContentType_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public byte[] Content {
    set {
      // The array is pinned and passed as a GCHandle pointer. Freeing it in finally means the
      // handle is valid only during the native call.
      GCHandle pinnedValue = GCHandle.Alloc(value, GCHandleType.Pinned);
      try {
        telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContent_Content_set(swigCPtr, GCHandle.ToIntPtr(pinnedValue));
        if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      } finally { pinnedValue.Free(); }
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContent_Content_get(swigCPtr);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      if (cPtr == System.IntPtr.Zero) {
        return new byte[0];
      }
      // A nonzero result is read as a GCHandle to a managed array, and the handle is freed after
      // reading. If its target is not a byte[], the getter returns null.
      GCHandle pinnedDotnetByteArray = GCHandle.FromIntPtr(cPtr);
      byte[] swigCArray = pinnedDotnetByteArray.Target as byte[];
      pinnedDotnetByteArray.Free();
      return swigCArray;
    } 
  }

  public TelrorenCMSContent() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSContent__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenCMSContent(TelrorenCMSContent other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSContent__SWIG_1(TelrorenCMSContent.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenCMSContent obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenCMSContent() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete call so that a repeated Dispose, whether from code or from
          // the finalizer, cannot delete the native object twice.
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_cms_TelrorenCMSContent(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
