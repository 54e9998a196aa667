/*
 * Wraps a native CMS content-info object holding a nested content object and a custom-parameters
 * object, each exposed as a wrapper around a native pointer. Getters wrap whatever pointer native
 * code returns without taking ownership. Setters pass the value's handle, and getCPtr turns null
 * into a zero handle. DefineSize is a static helper that passes a pinned byte array to native code
 * and returns the uint it computes. Construction, pending-exception checks and disposal follow the
 * same pattern as the other CMS wrappers.
 */
namespace Telroren.Crypto.Foundation.Cms {

using System;
using System.Runtime.InteropServices;

public class TelrorenCMSContentInfo : Telroren.Crypto.Foundation.Asn1.TelrorenAsn1Compatible {
  private HandleRef swigCPtr;

  internal TelrorenCMSContentInfo(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContentInfo_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public TelrorenCMSContent CmsContent {
    set {
      telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CmsContent_set(swigCPtr, TelrorenCMSContent.getCPtr(value));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CmsContent_get(swigCPtr);
      // A zero pointer gives null. Otherwise the wrapper is made with cMemoryOwn false, so
      // disposing it never deletes the native object it points to.
      TelrorenCMSContent ret = (cPtr == IntPtr.Zero) ? null : new TelrorenCMSContent(cPtr, false);
      // Checked after the wrapper is built, so a pending native exception discards the wrapper
      // without returning it.
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public TelrorenCustomParams CustomParams {
    set {
      telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CustomParams_set(swigCPtr, TelrorenCustomParams.getCPtr(value));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CustomParams_get(swigCPtr);
      TelrorenCustomParams ret = (cPtr == IntPtr.Zero) ? null : new TelrorenCustomParams(cPtr, false);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public static uint DefineSize(byte[] data) {
    // Pinned for the call and freed in finally, even when the native call throws.
    GCHandle pinnedData = GCHandle.Alloc(data, GCHandleType.Pinned);
    try {
      uint ret = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSContentInfo_DefineSize(GCHandle.ToIntPtr(pinnedData));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } finally { pinnedData.Free(); }
  }

  public TelrorenCMSContentInfo() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSContentInfo__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copies through native code from other's handle; a null other reaches native code as a zero
  /// pointer.
  /// </summary>
  public TelrorenCMSContentInfo(TelrorenCMSContentInfo other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSContentInfo__SWIG_1(TelrorenCMSContentInfo.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenCMSContentInfo obj) {
    // Null maps to a zero handle rather than throwing, which is how setters and the copy
    // constructor pass an absent object.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenCMSContentInfo() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_cms_TelrorenCMSContentInfo(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
