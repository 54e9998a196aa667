/*
 * Holds a native blind result behind a HandleRef and reads its two byte-array parts back out. An
 * instance can be made from a native pointer, from two managed arrays that are pinned only for the
 * native constructor, or by copying another instance. The public constructors own their native
 * object, and Dispose deletes it once. Each accessor turns the GCHandle pointer returned by the
 * native side into a managed array and maps a zero pointer to an empty array.
 */
namespace Telroren.Crypto.Pythia {

using System;

public class TelrorenPythiaBlindResult : IDisposable {
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TelrorenPythiaBlindResult(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// The static helper runs before the chained constructor, so the arrays are pinned, passed and
  /// unpinned before the wrapper stores the resulting pointer.
  /// </summary>
  public TelrorenPythiaBlindResult(byte[] blindedPassword, byte[] blindingSecret) : this(SwigConstructTelrorenPythiaBlindResult(blindedPassword, blindingSecret), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenPythiaBlindResult(TelrorenPythiaBlindResult other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaBlindResult__SWIG_1(TelrorenPythiaBlindResult.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static System.Runtime.InteropServices.HandleRef getCPtr(TelrorenPythiaBlindResult obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenPythiaBlindResult() {
    Dispose();
  }

  /// <summary>
  /// Ownership is cleared before the delete and the handle is zeroed, so repeated calls do nothing
  /// but suppress finalization.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pythia_TelrorenPythiaBlindResult(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Has no pending-exception check of its own. The calling constructor checks after the pointer
  /// has been wrapped.
  /// </summary>
  private static IntPtr SwigConstructTelrorenPythiaBlindResult(byte[] blindedPassword, byte[] blindingSecret) {
    System.Runtime.InteropServices.GCHandle blindedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(blindedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle blindingSecret_pinned = System.Runtime.InteropServices.GCHandle.Alloc(blindingSecret, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      IntPtr retVal = telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythiaBlindResult__SWIG_0(System.Runtime.InteropServices.GCHandle.ToIntPtr(blindedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(blindingSecret_pinned));
      return retVal;
    }
    finally {
      blindedPassword_pinned.Free();
      blindingSecret_pinned.Free();
    }
  }

  /// <summary>
  /// Each call asks the native object again and yields a new managed array. A zero pointer maps to
  /// an empty array.
  /// </summary>
  public byte[] BlindedPassword() {
    byte[] _result;
    IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaBlindResult_BlindedPassword(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    if (ret == IntPtr.Zero) {
      _result = new byte[0];
    }
    else {
      // The handle is freed right after Target is read, since the array is then referenced from
      // managed code.
      System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.FromIntPtr(ret);
      byte[] ret_data = h.Target as byte[];
      h.Free();
      _result = ret_data;
    }
    return _result;
  }

  /// <summary>
  /// Same unwrap-and-free path as BlindedPassword, for the second stored value.
  /// </summary>
  public byte[] BlindingSecret() {
    byte[] _result;
    IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythiaBlindResult_BlindingSecret(swigCPtr);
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
