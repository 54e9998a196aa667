/*
 * Wraps a native CMS enveloped-data object made of two recipient lists, one of key-transport
 * recipients and one of password recipients, plus an encrypted-content object. The lists are
 * exposed only as opaque wrapper types over native vectors, so entries cannot be walked from this
 * class; each list is read or replaced whole through its property. Every getter wraps the native
 * pointer it receives without ownership and returns null for a zero pointer. Every setter passes
 * the value's native handle. A native exception left pending after any call is rethrown as a
 * managed exception.
 */
namespace Telroren.Crypto.Foundation.Cms {

using System;
using System.Runtime.InteropServices;

public class TelrorenCMSEnvelopedData : Telroren.Crypto.Foundation.Asn1.TelrorenAsn1Compatible {
  /// <summary>
  /// Holds the pointer as given; the base class receives the upcast form from the constructor
  /// below.
  /// </summary>
  private HandleRef swigCPtr;

  internal TelrorenCMSEnvelopedData(IntPtr cPtr, bool cMemoryOwn) : base(telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t KeyTransRecipients {
    set {
      // A null value reaches native code as a zero handle, not as an empty list.
      telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_KeyTransRecipients_set(swigCPtr, SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t.getCPtr(value));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_KeyTransRecipients_get(swigCPtr);
      // Built with cMemoryOwn false, so the returned wrapper is not marked as owning the vector.
      SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t(cPtr, false);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSPasswordRecipient_t PasswordRecipients {
    set {
      telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_PasswordRecipients_set(swigCPtr, SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSPasswordRecipient_t.getCPtr(value));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_PasswordRecipients_get(swigCPtr);
      SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSPasswordRecipient_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSPasswordRecipient_t(cPtr, false);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The wrapper is passed by handle on set and rebuilt as a new borrowed wrapper on each get, so
  /// two gets return two distinct wrapper objects.
  /// </summary>
  public TelrorenCMSEncryptedContent EncryptedContent {
    set {
      telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_EncryptedContent_set(swigCPtr, TelrorenCMSEncryptedContent.getCPtr(value));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      IntPtr cPtr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_EncryptedContent_get(swigCPtr);
      TelrorenCMSEncryptedContent ret = (cPtr == IntPtr.Zero) ? null : new TelrorenCMSEncryptedContent(cPtr, false);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public TelrorenCMSEnvelopedData() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData__SWIG_0(), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The copy goes through native code, and the new wrapper owns its result regardless of who owns
  /// other.
  /// </summary>
  public TelrorenCMSEnvelopedData(TelrorenCMSEnvelopedData other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData__SWIG_1(TelrorenCMSEnvelopedData.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenCMSEnvelopedData obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenCMSEnvelopedData() {
    Dispose();
  }

  public override void Dispose() {
    // Locking the instance keeps two Dispose calls on different threads from both passing the
    // ownership check.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
