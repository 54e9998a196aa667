/*
 * Binds the proxies to the native library through static extern entry points and a per-thread
 * error slot. Byte arrays cross as GCHandle values: a proxy pins each byte[] and passes
 * GCHandle.ToIntPtr, and the native side reads the address and length back through the registered
 * callbacks, while arrayCreate turns native bytes into a new managed array behind a fresh handle.
 * A native failure calls SWIGPendingException.Set on the calling thread, and the proxies check
 * Pending right after each extern call and throw Retrieve(). The static constructor registers the
 * callbacks before any extern in this class runs.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native entry points behind every proxy. When the class loads it hands the native library
/// the callbacks it needs to read a pinned byte[] argument, to make a byte[] result and to record
/// an error as a pending exception.
/// </summary>
class telroren_crypto_netPINVOKE {
  /// <summary>
  /// All imports share this bare name, and the runtime's loader maps it to the platform's library
  /// file, so renaming the library means changing only this constant.
  /// </summary>
  const string DllName = "telroren_crypto_net";

  /// <summary>
  /// A native error is recorded here, per thread, and thrown by the proxy right after the call.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives each thread its own slot, starting at null, so an error set during one
    /// thread's native call cannot be picked up or cleared by a proxy running on another thread,
    /// and an error reported from a thread other than the caller's is not seen by the caller's
    /// Pending check.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException;

    /// <summary>
    /// Proxies test this right after each native call; it stays true until Retrieve runs, so an
    /// error left unretrieved would make the next checking call on the same thread throw that stale
    /// exception.
    /// </summary>
    public static bool Pending {
      get { return pendingException != null; }
    }

    /// <summary>
    /// Overwrites any earlier pending error, so if native code reports twice during one call, only
    /// the second message is thrown; passing null clears the slot like Retrieve without the return.
    /// </summary>
    public static void Set(Exception e) {
      pendingException = e;
    }

    /// <summary>
    /// Reads and clears in one step so the exception is thrown once: after Set(e), Retrieve()
    /// returns e and Pending becomes false. With nothing pending it returns null, which is why
    /// callers check Pending first rather than throwing the result directly.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  /// <summary>
  /// The four shapes the native library calls back through. The IntPtr handle of the first two is a
  /// GCHandle.ToIntPtr value, the form the proxies pass for each byte[] parameter, not a data
  /// address.
  /// </summary>
  delegate IntPtr ArrayDataCallback(IntPtr handle);
  delegate int ArrayLengthCallback(IntPtr handle);
  delegate IntPtr ArrayCreateCallback(IntPtr data, int length);
  delegate void PendingExceptionCallback(string message);

  // Kept in static fields so the delegates live as long as the native side may call them.
  static readonly ArrayDataCallback arrayData = handle => GCHandle.FromIntPtr(handle).AddrOfPinnedObject();
  /// <summary>
  /// Length of the byte[] behind a handle; when the target is null or not a byte[], the as-cast
  /// yields null and the result is 0, so native code sees an empty buffer rather than an error. The
  /// data callback above needs a pinned handle, because AddrOfPinnedObject throws
  /// InvalidOperationException for any other kind.
  /// </summary>
  static readonly ArrayLengthCallback arrayLength = handle => (GCHandle.FromIntPtr(handle).Target as byte[])?.Length ?? 0;
  /// <summary>
  /// Copies length bytes from native memory into a new managed array and returns a handle to it.
  /// The handle is a normal, unpinned one: it keeps the array alive until it is freed, while the GC
  /// may still move the array, so only the handle and never an address is returned.
  /// </summary>
  static readonly ArrayCreateCallback arrayCreate = (data, length) => {
    byte[] array = new byte[length];
    // With length 0 the copy is skipped, so native code may pass a null data pointer for an empty
    // result and still get a zero-length array; a negative length fails earlier, at new
    // byte[length], with OverflowException.
    if (length > 0) Marshal.Copy(data, array, 0, length);
    return GCHandle.ToIntPtr(GCHandle.Alloc(array));
  };
  /// <summary>
  /// Wraps the native message in an ApplicationException and stores it for the current thread;
  /// nothing is thrown here, so the exception travels back through the pending slot rather than
  /// through the native frames between this callback and the proxy.
  /// </summary>
  static readonly PendingExceptionCallback pendingExceptionCallback = message => SWIGPendingException.Set(new ApplicationException(message));

  /// <summary>
  /// An explicit static constructor runs before the first access to any static member, externs
  /// included, so registration happens before any proxy reaches native code, and the field
  /// initializers run first, so the four delegates are already assigned. A failure here, such as a
  /// missing library, becomes a TypeInitializationException, and every later use of this class
  /// throws it again.
  /// </summary>
  static telroren_crypto_netPINVOKE() {
    SWIGRegisterCallbacks_telroren_crypto_net(arrayData, arrayLength, arrayCreate, pendingExceptionCallback);
  }

  /// <summary>
  /// Arguments are matched by position, so the order of the four callbacks here must match the
  /// parameter order of the native registration function.
  /// </summary>
  [DllImport(DllName)] static extern void SWIGRegisterCallbacks_telroren_crypto_net(ArrayDataCallback arrayData, ArrayLengthCallback arrayLength, ArrayCreateCallback arrayCreate, PendingExceptionCallback pendingException);

  /// <summary>
  /// The base and parameter proxies call delete entry points from Dispose, only while their
  /// ownership flag is set, and clear that flag first. A HandleRef argument passes its raw pointer
  /// and keeps its wrapper object reachable until the call returns, so the proxy's finalizer cannot
  /// run in the middle of the call.
  /// </summary>
  [DllImport(DllName)] public static extern void delete_telroren_crypto_TelrorenSignerBase(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_TelrorenCipherBase(HandleRef jarg1);
  /// <summary>
  /// The two IntPtr arguments are GCHandle.ToIntPtr values of pinned byte[] arrays that the native
  /// side resolves through the data and length callbacks; AddKeyRecipient frees those handles as
  /// soon as this returns, so native code must not keep them.
  /// </summary>
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenCipherBase_AddKeyRecipient(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenCipherBase_AddPasswordRecipient(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_asn1_TelrorenAsn1Compatible(HandleRef jarg1);
  /// <summary>
  /// Returns a new native object that the proxy wraps with ownership on, as the
  /// TelrorenCustomParams constructor does with true, so that proxy's Dispose later calls the
  /// matching delete entry point.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCustomParams();
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_cms_TelrorenCustomParams(HandleRef jarg1);
  /// <summary>
  /// These four read native int constants on each call and return the values unchanged.
  /// </summary>
  [DllImport(DllName)] public static extern int TELROREN_CRYPTO_FEATURE_LOW_LEVEL_WRAP_get();
  [DllImport(DllName)] public static extern int TELROREN_CRYPTO_FEATURE_PYTHIA_MT_get();
  [DllImport(DllName)] public static extern int TELROREN_CRYPTO_FEATURE_PYTHIA_get();
  [DllImport(DllName)] public static extern int TELROREN_CRYPTO_FEATURE_STREAM_IMPL_get();
  /// <summary>
  /// Free functions that take only HandleRef arguments and return an int; a HandleRef built by a
  /// getCPtr helper from a null wrapper carries IntPtr.Zero, so a null argument reaches native code
  /// as a null pointer.
  /// </summary>
  [DllImport(DllName)] public static extern int TelrorenPythiaBlind(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport(DllName)] public static extern int TelrorenPythiaComputeTransformationKeyPair(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5);
  [DllImport(DllName)] public static extern int TelrorenPythiaDeblind(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport(DllName)] public static extern int TelrorenPythiaGetPasswordUpdateToken(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport(DllName)] public static extern int TelrorenPythiaProve(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5, HandleRef jarg6, HandleRef jarg7);
  [DllImport(DllName)] public static extern int TelrorenPythiaTransform(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5);
  [DllImport(DllName)] public static extern int TelrorenPythiaUpdateDeblindedWithToken(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport(DllName)] public static extern int TelrorenPythiaVerify(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4, HandleRef jarg5, HandleRef jarg6, HandleRef jarg7);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_TelrorenSeqCipher(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_TelrorenSeqSigner(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_TelrorenSigner(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_TelrorenRandom(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_cms_TelrorenCMSContent(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_cms_TelrorenCMSContentInfo(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pfs_TelrorenPFSPrivateKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pfs_TelrorenPFSPublicKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pfs_TelrorenPFSResponderPublicInfo(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pfs_TelrorenPFSSession(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pythia_TelrorenPythia(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pythia_TelrorenPythiaBlindResult(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pythia_TelrorenPythiaContext(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pythia_TelrorenPythiaProveResult(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pythia_TelrorenPythiaTransformResult(HandleRef jarg1);
  [DllImport(DllName)] public static extern void delete_telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_TelrorenSeqCipher();
  /// <summary>
  /// A __SWIG_n suffix selects one overload of a native constructor or method, each bound by its
  /// own exported name; the proxy calls the entry point whose argument list matches, here with or
  /// without an int.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_TelrorenSeqSigner__SWIG_0(int jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_TelrorenSeqSigner__SWIG_1();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_TelrorenSigner__SWIG_0(int jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_TelrorenSigner__SWIG_1();
  /// <summary>
  /// The string argument uses the default DllImport marshalling, a null-terminated copy in the
  /// default CharSet that lives only for the duration of the call.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_TelrorenRandom__SWIG_0(string jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_TelrorenRandom__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSContentInfo__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSContentInfo__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSContent__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSContent__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_0(IntPtr jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_1(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_2();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_3(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSPublicKey__SWIG_0(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSPublicKey__SWIG_1();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo__SWIG_0(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo__SWIG_1(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSResponderPublicInfo__SWIG_0(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSResponderPublicInfo__SWIG_1(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSSession__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pfs_TelrorenPFSSession__SWIG_1(IntPtr jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaBlindResult__SWIG_0(IntPtr jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaBlindResult__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaContext__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaContext__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaProveResult__SWIG_0(IntPtr jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaProveResult__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaTransformResult__SWIG_0(IntPtr jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaTransformResult__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair__SWIG_0(IntPtr jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythia__SWIG_0();
  [DllImport(DllName)] public static extern IntPtr new_telroren_crypto_pythia_TelrorenPythia__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqCipher_Finish(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqCipher_Process(HandleRef jarg1, IntPtr jarg2);
  /// <summary>
  /// Upcast entry points take the raw pointer of a derived native object and return the pointer
  /// value that a base proxy such as TelrorenCipherBase stores in its handle.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqCipher_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenSeqCipher_StartDecryptionWithKey__SWIG_0(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenSeqCipher_StartDecryptionWithKey__SWIG_1(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenSeqCipher_StartDecryptionWithPassword(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqCipher_StartEncryption(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqSigner_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqSigner_Sign__SWIG_0(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSeqSigner_Sign__SWIG_1(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenSeqSigner_StartSigning(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenSeqSigner_StartVerifying(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern void telroren_crypto_TelrorenSeqSigner_Update(HandleRef jarg1, IntPtr jarg2);
  /// <summary>
  /// A bool result uses the default P/Invoke marshalling, a 4-byte value where any nonzero value
  /// reads as true.
  /// </summary>
  [DllImport(DllName)] public static extern bool telroren_crypto_TelrorenSeqSigner_Verify(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSigner_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSigner_Sign__SWIG_0(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_TelrorenSigner_Sign__SWIG_1(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  [DllImport(DllName)] public static extern bool telroren_crypto_TelrorenSigner_Verify(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4);
  /// <summary>
  /// The three Randomize entry points differ in argument list and result, one returning an IntPtr
  /// and two a uint; each is bound by its own suffixed name.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_0(HandleRef jarg1, uint jarg2);
  [DllImport(DllName)] public static extern uint telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_1(HandleRef jarg1);
  [DllImport(DllName)] public static extern uint telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_2(HandleRef jarg1, uint jarg2, uint jarg3);
  /// <summary>
  /// Accessors come in _get and _set pairs bound by name; a wrapper built over a _get result with
  /// ownership off never reaches a delete entry point, since Dispose deletes only while that flag
  /// is set.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CmsContent_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CmsContent_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CustomParams_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CustomParams_set(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Unlike the member entry points, DefineSize takes a bare IntPtr rather than a HandleRef, so no
  /// proxy object is kept alive for the call.
  /// </summary>
  [DllImport(DllName)] public static extern uint telroren_crypto_foundation_cms_TelrorenCMSContentInfo_DefineSize(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSContentInfo_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern int telroren_crypto_foundation_cms_TelrorenCMSContent_ContentType_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSContent_ContentType_set(HandleRef jarg1, int jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSContent_Content_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSContent_Content_set(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSContent_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_ContentEncryptionAlgorithm_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_ContentEncryptionAlgorithm_set(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_EncryptedContent_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_EncryptedContent_set(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_EncryptedContent_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_EncryptedContent_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_KeyTransRecipients_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_KeyTransRecipients_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_PasswordRecipients_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_PasswordRecipients_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_SWIGUpcast(IntPtr jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_EncryptedKey_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_EncryptedKey_set(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_KeyEncryptionAlgorithm_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_KeyEncryptionAlgorithm_set(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_RecipientIdentifier_get(HandleRef jarg1);
  [DllImport(DllName)] public static extern void telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_RecipientIdentifier_set(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_SWIGUpcast(IntPtr jarg1);
  /// <summary>
  /// Getters that take only the proxy's HandleRef and return an IntPtr; the proxy must not be
  /// disposed first, because Dispose zeroes its stored handle and a later call would pass
  /// IntPtr.Zero.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo_GetEphemeralPublicKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo_GetIdentityPublicKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSPrivateKey_GetKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSPrivateKey_GetPassword(HandleRef jarg1);
  [DllImport(DllName)] public static extern bool telroren_crypto_pfs_TelrorenPFSPrivateKey_IsEmpty(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSPublicKey_GetKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern bool telroren_crypto_pfs_TelrorenPFSPublicKey_IsEmpty(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo_GetIdentityPrivateKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo_GetLongTermPrivateKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSResponderPrivateInfo_GetOneTimePrivateKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSResponderPublicInfo_GetIdentityPublicKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSResponderPublicInfo_GetLongTermPublicKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSResponderPublicInfo_GetOneTimePublicKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSSession_GetAdditionalData(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSSession_GetDecryptionSecretKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSSession_GetEncryptionSecretKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pfs_TelrorenPFSSession_GetIdentifier(HandleRef jarg1);
  [DllImport(DllName)] public static extern bool telroren_crypto_pfs_TelrorenPFSSession_IsEmpty(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaBlindResult_BlindedPassword(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaBlindResult_BlindingSecret(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaProveResult_ProofValueC(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaProveResult_ProofValueU(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaTransformResult_TransformedPassword(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaTransformResult_TransformedTweak(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair_PrivateKey(HandleRef jarg1);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair_PublicKey(HandleRef jarg1);
  /// <summary>
  /// Each Pythia operation takes the proxy's handle and returns a pointer; Prove differs by taking
  /// a HandleRef as its last argument, so a proxy rather than a raw IntPtr supplies that value.
  /// </summary>
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_Blind(HandleRef jarg1, IntPtr jarg2);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_ComputeTransformationKeyPair(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_Deblind(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_GetPasswordUpdateToken(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_Prove(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4, HandleRef jarg5);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_Transform(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4);
  [DllImport(DllName)] public static extern IntPtr telroren_crypto_pythia_TelrorenPythia_UpdateDeblindedWithToken(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3);
  /// <summary>
  /// Verify returns bool under the same 4-byte default marshalling as the other bool results, and
  /// its seven IntPtr arguments are passed through unchanged.
  /// </summary>
  [DllImport(DllName)] public static extern bool telroren_crypto_pythia_TelrorenPythia_Verify(HandleRef jarg1, IntPtr jarg2, IntPtr jarg3, IntPtr jarg4, IntPtr jarg5, IntPtr jarg6, IntPtr jarg7);
}
