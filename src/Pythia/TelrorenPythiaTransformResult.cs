/*
 * Wraps a native transform result and returns its two stored values as managed byte arrays.
 * Transform in TelrorenPythia creates it with ownership. It can also be built from two arrays
 * pinned just for the native constructor, or copied from another instance. Dispose releases the
 * native object once, and each accessor unwraps and frees a GCHandle returned by the native side,
 * giving an empty array when that pointer is zero.
 */
namespace Telroren.Crypto.Pythia {

using System;

public class TelrorenPythiaTransformResult : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable while a native call is using the pointer.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Transform calls this with cMemoryOwn true. With false, Dispose only forgets the pointer.
  /// </summary>
  internal TelrorenPythiaTransformResult(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public TelrorenPythiaTransformResult(byte[] transformedPassword, byte[] transformedTweak) : this(SwigConstructTelrorenPythiaTransformResult(transformedPassword, transformedTweak), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copies the native object of other into a new one that this wrapper owns. Each wrapper keeps
  /// its own ownership flag, so disposing one leaves the other's flag unchanged.
  /// </summary>
  public TelrorenPythiaTransformResult(TelrorenPythiaTransformResult other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaTransformResult__SWIG_1(TelrorenPythiaTransformResult.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(TelrorenPythiaTransformResult obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPythiaTransformResult() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pythia_TelrorenPythiaTransformResult(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Pins both arrays and passes their GCHandle pointers rather than data addresses. The pins last
  /// only for the native constructor call.
  /// </summary>
  private static IntPtr SwigConstructTelrorenPythiaTransformResult(byte[] transformedPassword, byte[] transformedTweak) {
    System.Runtime.InteropServices.GCHandle transformedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle transformedTweak_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformedTweak, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      IntPtr retVal = telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaTransformResult__SWIG_0(System.Runtime.InteropServices.GCHandle.ToIntPtr(transformedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(transformedTweak_pinned));
      return retVal;
    }
    finally {
      transformedPassword_pinned.Free();
      transformedTweak_pinned.Free();
    }
  }

  public byte[] TransformedPassword() {
    byte[] _result;
    IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaTransformResult_TransformedPassword(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (ret == IntPtr.Zero) {
      _result = new byte[0];
    }
    else {
      // Target is read before Free, and the array stays reachable through ret_data after the
      // handle is gone.
      System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.FromIntPtr(ret);
      byte[] ret_data = h.Target as byte[];
      h.Free();
      _result = ret_data;
    }
    return _result;
  }

  /// <summary>
  /// Same path as TransformedPassword, for the second stored value.
  /// </summary>
  public byte[] TransformedTweak() {
    byte[] _result;
    IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaTransformResult_TransformedTweak(swigCPtr);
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
