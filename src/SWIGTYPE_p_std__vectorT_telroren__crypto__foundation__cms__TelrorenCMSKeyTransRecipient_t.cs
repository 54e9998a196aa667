using System;
using System.Runtime.InteropServices;

/// <summary>
/// Opaque pointer to a native value; it neither owns nor frees what it points at.
/// </summary>
public class SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__vectorT_telroren__crypto__foundation__cms__TelrorenCMSKeyTransRecipient_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
