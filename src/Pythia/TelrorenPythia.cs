/*
 * Wraps a native object behind a HandleRef and forwards each operation to the
 * telroren_crypto_netPINVOKE entry points. Every byte-array argument is pinned with a GCHandle,
 * the handle's IntPtr is passed across, and the pins are released in a finally block whether or
 * not the call throws. Native results come back in two ways: object results are wrapped in result
 * classes that take ownership of the native pointer, and byte results come back as a GCHandle
 * pointer that is turned into a managed array and then freed. After each native call, any
 * exception left pending by the interop layer is rethrown before the result is used.
 */
namespace Telroren.Crypto.Pythia {

using System;

public class TelrorenPythia : IDisposable {
  /// <summary>
  /// Handle to the native object. HandleRef ties it to this wrapper, so the wrapper stays reachable
  /// for the length of each native call. It becomes IntPtr.Zero once Dispose has run.
  /// </summary>
  private System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object on Dispose. It is cleared before the
  /// delete, so a later Dispose cannot delete the object a second time.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer. With cMemoryOwn false, Dispose only forgets the pointer and
  /// leaves deletion to whoever owns it.
  /// </summary>
  internal TelrorenPythia(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Creates a new native object and owns it.
  /// </summary>
  public TelrorenPythia() : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythia__SWIG_0(), true) {
    // Pending is checked after the native constructor returns, so an exception recorded there is
    // rethrown here.
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copies another wrapper's native object into a new one that this wrapper owns. A null other is
  /// passed on as a zero handle through getCPtr.
  /// </summary>
  public TelrorenPythia(TelrorenPythia other) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_pythia_TelrorenPythia__SWIG_1(TelrorenPythia.getCPtr(other)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Gives native calls the raw handle of obj, or a zero handle for null, so optional wrappers can
  /// be passed without a null check.
  /// </summary>
  internal static System.Runtime.InteropServices.HandleRef getCPtr(TelrorenPythia obj) {
    return (obj == null) ? new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Finalizer path that releases the native object when Dispose was never called.
  /// </summary>
  ~TelrorenPythia() {
    Dispose();
  }

  /// <summary>
  /// The first call deletes an owned native object and zeroes the handle. A second call finds
  /// IntPtr.Zero, skips both steps and only suppresses finalization again. A non-owning wrapper
  /// just forgets its pointer.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_pythia_TelrorenPythia(swigCPtr);
        }
        swigCPtr = new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero);
      }
      // Runs on every call, so the finalizer does not repeat the work after an explicit Dispose.
      GC.SuppressFinalize(this);
    }
  }

  public TelrorenPythiaBlindResult Blind(byte[] password) {
    // GCHandle.ToIntPtr passes the handle itself, not AddrOfPinnedObject, so the native side
    // receives a handle to the array rather than a raw data pointer.
    System.Runtime.InteropServices.GCHandle password_pinned = System.Runtime.InteropServices.GCHandle.Alloc(password, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      // The result wrapper is created with ownership, so disposing it deletes the native result.
      TelrorenPythiaBlindResult ret = new TelrorenPythiaBlindResult(telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_Blind(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(password_pinned)), true);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    finally {
      // Unpins the password even when the native call or the rethrow throws.
      password_pinned.Free();
    }
  }

  /// <summary>
  /// Returns a managed array taken from a GCHandle that the native side hands back. The handle is
  /// freed here once its target has been read.
  /// </summary>
  public byte[] Deblind(byte[] transformedPassword, byte[] blindingSecret) {
    byte[] _result;
    System.Runtime.InteropServices.GCHandle transformedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle blindingSecret_pinned = System.Runtime.InteropServices.GCHandle.Alloc(blindingSecret, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_Deblind(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(transformedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(blindingSecret_pinned));
      // The check comes before the pointer is read, so a failed call never has its return value
      // unwrapped.
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      // A zero pointer means no array came back. It maps to an empty array, so callers get length
      // 0 rather than null.
      if (ret == IntPtr.Zero) {
        _result = new byte[0];
      }
      else {
        // The returned IntPtr is itself a GCHandle. FromIntPtr recovers it, Target yields the
        // array (null if the target is not a byte array), and Free releases the handle. The array
        // stays alive through ret_data.
        System.Runtime.InteropServices.GCHandle h = System.Runtime.InteropServices.GCHandle.FromIntPtr(ret);
        byte[] ret_data = h.Target as byte[];
        h.Free();
        _result = ret_data;
      }
    }
    finally {
      // Both pins are released before _result is returned, including when the pending exception is
      // thrown.
      transformedPassword_pinned.Free();
      blindingSecret_pinned.Free();
    }
    return _result;
  }

  /// <summary>
  /// Pins all three inputs for the call and returns an owning key-pair wrapper. That wrapper type
  /// is what Prove takes back as its last argument.
  /// </summary>
  public TelrorenPythiaTransformationKeyPair ComputeTransformationKeyPair(byte[] transformationKeyID, byte[] pythiaSecret, byte[] pythiaScopeSecret) {
    System.Runtime.InteropServices.GCHandle transformationKeyID_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformationKeyID, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle pythiaSecret_pinned = System.Runtime.InteropServices.GCHandle.Alloc(pythiaSecret, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle pythiaScopeSecret_pinned = System.Runtime.InteropServices.GCHandle.Alloc(pythiaScopeSecret, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      TelrorenPythiaTransformationKeyPair ret = new TelrorenPythiaTransformationKeyPair(telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_ComputeTransformationKeyPair(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(transformationKeyID_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(pythiaSecret_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(pythiaScopeSecret_pinned)), true);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    finally {
      transformationKeyID_pinned.Free();
      pythiaSecret_pinned.Free();
      pythiaScopeSecret_pinned.Free();
    }
  }

  /// <summary>
  /// Same pinning pattern as Blind, with three inputs. The returned TelrorenPythiaTransformResult
  /// owns its native object and exposes its two values through its own accessors.
  /// </summary>
  public TelrorenPythiaTransformResult Transform(byte[] blindedPassword, byte[] tweak, byte[] transformationPrivateKey) {
    System.Runtime.InteropServices.GCHandle blindedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(blindedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle tweak_pinned = System.Runtime.InteropServices.GCHandle.Alloc(tweak, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle transformationPrivateKey_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformationPrivateKey, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      TelrorenPythiaTransformResult ret = new TelrorenPythiaTransformResult(telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_Transform(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(blindedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(tweak_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(transformationPrivateKey_pinned)), true);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    finally {
      blindedPassword_pinned.Free();
      tweak_pinned.Free();
      transformationPrivateKey_pinned.Free();
    }
  }

  /// <summary>
  /// The key-pair argument is not pinned because it is already a native object. Only its handle is
  /// passed, through getCPtr, so a null key pair becomes a zero handle. The caller keeps ownership
  /// of it.
  /// </summary>
  public TelrorenPythiaProveResult Prove(byte[] transformedPassword, byte[] blindedPassword, byte[] transformedTweak, TelrorenPythiaTransformationKeyPair transformationKeyPair) {
    System.Runtime.InteropServices.GCHandle transformedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle blindedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(blindedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle transformedTweak_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformedTweak, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      TelrorenPythiaProveResult ret = new TelrorenPythiaProveResult(telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_Prove(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(transformedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(blindedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(transformedTweak_pinned), TelrorenPythiaTransformationKeyPair.getCPtr(transformationKeyPair)), true);
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
    finally {
      transformedPassword_pinned.Free();
      blindedPassword_pinned.Free();
      transformedTweak_pinned.Free();
    }
  }

  /// <summary>
  /// All six inputs are pinned and all six are released in finally. The bool from the native call
  /// is held in ret so it can be returned after the pins are gone.
  /// </summary>
  public bool Verify(byte[] transformedPassword, byte[] blindedPassword, byte[] tweak, byte[] transformationPublicKey, byte[] proofValueC, byte[] proofValueU) {
    bool ret;
    System.Runtime.InteropServices.GCHandle transformedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle blindedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(blindedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle tweak_pinned = System.Runtime.InteropServices.GCHandle.Alloc(tweak, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle transformationPublicKey_pinned = System.Runtime.InteropServices.GCHandle.Alloc(transformationPublicKey, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle proofValueC_pinned = System.Runtime.InteropServices.GCHandle.Alloc(proofValueC, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle proofValueU_pinned = System.Runtime.InteropServices.GCHandle.Alloc(proofValueU, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_Verify(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(transformedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(blindedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(tweak_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(transformationPublicKey_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(proofValueC_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(proofValueU_pinned));
      if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    }
    finally {
      transformedPassword_pinned.Free();
      blindedPassword_pinned.Free();
      tweak_pinned.Free();
      transformationPublicKey_pinned.Free();
      proofValueC_pinned.Free();
      proofValueU_pinned.Free();
    }
    return ret;
  }

  /// <summary>
  /// Follows the same byte-array return path as Deblind: a zero pointer gives an empty array, and
  /// otherwise the GCHandle is unwrapped and freed.
  /// </summary>
  public byte[] GetPasswordUpdateToken(byte[] previousTransformationPrivateKey, byte[] newTransformationPrivateKey) {
    byte[] _result;
    System.Runtime.InteropServices.GCHandle previousTransformationPrivateKey_pinned = System.Runtime.InteropServices.GCHandle.Alloc(previousTransformationPrivateKey, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle newTransformationPrivateKey_pinned = System.Runtime.InteropServices.GCHandle.Alloc(newTransformationPrivateKey, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_GetPasswordUpdateToken(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(previousTransformationPrivateKey_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(newTransformationPrivateKey_pinned));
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
    }
    finally {
      previousTransformationPrivateKey_pinned.Free();
      newTransformationPrivateKey_pinned.Free();
    }
    return _result;
  }

  /// <summary>
  /// Returns an empty array, not null, when the native side hands back a zero pointer, as Deblind
  /// does.
  /// </summary>
  public byte[] UpdateDeblindedWithToken(byte[] deblindedPassword, byte[] passwordUpdateToken) {
    byte[] _result;
    System.Runtime.InteropServices.GCHandle deblindedPassword_pinned = System.Runtime.InteropServices.GCHandle.Alloc(deblindedPassword, System.Runtime.InteropServices.GCHandleType.Pinned);
    System.Runtime.InteropServices.GCHandle passwordUpdateToken_pinned = System.Runtime.InteropServices.GCHandle.Alloc(passwordUpdateToken, System.Runtime.InteropServices.GCHandleType.Pinned);
    try {
      IntPtr ret = telroren_crypto_netPINVOKE.telroren_crypto_pythia_TelrorenPythia_UpdateDeblindedWithToken(swigCPtr, System.Runtime.InteropServices.GCHandle.ToIntPtr(deblindedPassword_pinned), System.Runtime.InteropServices.GCHandle.ToIntPtr(passwordUpdateToken_pinned));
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
    }
    finally {
      deblindedPassword_pinned.Free();
      passwordUpdateToken_pinned.Free();
    }
    return _result;
  }
}

}
