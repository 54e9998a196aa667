/*
 * Wraps a native proof result and exposes its two parts as managed byte arrays. Instances come
 * from Prove with ownership, from two arrays pinned only while the native constructor runs, or as
 * a copy of another instance. Accessors convert the GCHandle pointer that the native side returns
 * into an array and free the handle. They return an empty array for a zero pointer.
 */
namespace Telroren.Crypto.Pythia {

using System;

public class TelrorenPythiaProveResult : IDisposable {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// Cleared before the native delete in Dispose, so the object is deleted at most once, even if
  /// Dispose runs again from the finalizer.
  /// </summary>
  protected bool swigCMemOwn;

  internal TelrorenPythiaProveResult(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Pins proofValueC and proofValueU through the static helper, then takes ownership of the
  /// pointer it returns. A pending native exception is thrown afterwards.
  /// </summary>
  public TelrorenPythiaProveResult(byte[] proofValueC, byte[] proofValueU) : this(SwigConstructTelrorenPythiaProveResult(proofValueC, proofValueU), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenPythiaProveResult(TelrorenPythiaProveResult other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaProveResult__SWIG_1(TelrorenPythiaProveResult.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(TelrorenPythiaProveResult obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPythiaProveResult() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pythia_TelrorenPythiaProveResult(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The finally block unpins both arrays whether or not the native constructor throws, before the
  /// pointer goes back to the constructor chain.
  /// </summary>
  private static IntPtr SwigConstructTelrorenPythiaProveResult(byte[] proofValueC, byte[] proofValueU) {
    System.Runtime.InteropServices.GCHandle proofValueC_pinned = System.Runtime.InteropServices.GCHandle.Alloc(proofValueC, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle proofValueU_pinned = System.Runtime.InteropServices.GCHandle.Alloc(proofValueU, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      IntPtr retVal = telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaProveResult__SWIG_0(System.Runtime.InteropServices.GCHandle.ToIntPtr(proofValueC_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(proofValueU_pinned));
      return retVal;
    }
    finally {
      proofValueC_pinned.Free();
      proofValueU_pinned.Free();
    }
  }

  public byte[] ProofValueC() {
    byte[] _result;
    IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaProveResult_ProofValueC(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // A zero pointer means no array was handed back, so an empty array is returned rather than
    // null.
    if (ret == IntPtr.Zero) {
      _result = new byte[0];
    }
    else {
      System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.FromIntPtr(ret);
      byte[] ret_data = h.Target as byte[];
      h.Free();
      _result = ret_data;
    }
    return _result;
  }

  /// <summary>
  /// Same unwrap-and-free path as ProofValueC, reading the second stored value.
  /// </summary>
  public byte[] ProofValueU() {
    byte[] _result;
    IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaProveResult_ProofValueU(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (ret == IntPtr.Zero) {
      _result = new byte[0];
    }
    else {
      System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.FromIntPtr(ret);
      byte[] ret_data = h.Target as byte[];
      h.Free();
      _result = ret_data;
    }
    return _result;
  }

}

}
