namespace Telroren.Crypto.Foundation.Asn1 {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Base of the CMS structures. It keeps the upcast handle; a derived proxy clears ownership before
/// calling Dispose here, so the native object is deleted once.
/// </summary>
public class TelrorenAsn1Compatible : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenAsn1Compatible(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~TelrorenAsn1Compatible() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_asn1_TelrorenAsn1Compatible(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}

}
