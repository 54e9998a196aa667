namespace Telroren.Crypto {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Base of the two signers. It keeps the upcast handle to the native signer; a derived proxy clears
/// ownership before calling Dispose here, so the native object is deleted once.
/// </summary>
public class TelrorenSignerBase : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenSignerBase(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~TelrorenSignerBase() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_TelrorenSignerBase(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}

}
