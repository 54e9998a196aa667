/*
 * Wraps a native random number generator behind a managed pointer and offers three ways to draw
 * from it: a byte buffer, a single uint, or a uint bounded by two arguments. Each call passes the
 * stored pointer to a P/Invoke entry point and then rethrows any exception the interop layer left
 * pending. Disposal, whether called directly or from the finalizer, deletes the native object at
 * most once, and only when this instance owns it.
 */
namespace Telroren.Crypto.Foundation {

using System;
using System.Runtime.InteropServices;

public class TelrorenRandom : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, the native object belongs elsewhere, so Dispose only forgets the pointer and does
  /// not delete it.
  /// </summary>
  protected bool swigCMemOwn;

  internal TelrorenRandom(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public TelrorenRandom(string personalInfo) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_TelrorenRandom__SWIG_0(personalInfo), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  public TelrorenRandom(TelrorenRandom rhs) : this(telroren_crypto_netPINVOKE.new_telroren_crypto_foundation_TelrorenRandom__SWIG_1(TelrorenRandom.getCPtr(rhs)), true) {
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(TelrorenRandom obj) {
    // A null wrapper becomes a zero pointer, so the native copy constructor receives zero rather
    // than a .NET exception being thrown here.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TelrorenRandom() {
    Dispose();
  }

  public virtual void Dispose() {
    // The lock and the zeroed handle make a second call, such as the finalizer running after an
    // explicit Dispose, do nothing; SuppressFinalize still runs on every call.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          telroren_crypto_netPINVOKE.delete_telroren_crypto_foundation_TelrorenRandom(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public byte[] Randomize(uint bytesNum) {
    IntPtr cptr = telroren_crypto_netPINVOKE.telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_0(swigCPtr, bytesNum);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // The native call returns a GCHandle to a managed byte array, or zero; zero is turned into an
    // empty array so callers never see null for that case.
    if(cptr == IntPtr.Zero)
	return new byte[0];
    GCHandle gchandle = GCHandle.FromIntPtr (cptr);
    byte[] retbuffer = gchandle.Target as byte[];
    // Target is read before Free because a freed handle can no longer be dereferenced; the array
    // itself stays reachable through retbuffer.
    gchandle.Free();
    return retbuffer;
  }

  public uint Randomize() {
    uint ret = telroren_crypto_netPINVOKE.telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_1(swigCPtr);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint Randomize(uint min, uint max) {
    uint ret = telroren_crypto_netPINVOKE.telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_2(swigCPtr, min, max);
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
