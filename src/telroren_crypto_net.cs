/// <summary>
/// Exposes Pythia password operations as static methods. Each one turns its buffer wrappers into
/// native handles, calls the matching telroren_crypto_netPINVOKE entry point, rethrows any
/// exception that call left pending, and otherwise returns the native int status unchanged. Going
/// by parameter names, a password is blinded, then transformed with a transformation private key,
/// then deblinded with the same blinding secret. Prove and Verify share a c and u proof pair, and
/// an update token built from an old and a new private key moves a deblinded password to the new
/// key.
/// </summary>
public class telroren_crypto_net {
  public telroren_crypto_net() {
  }

  public static int TelrorenPythiaBlind(SWIGTYPE_p_pythia_buf_t password, SWIGTYPE_p_pythia_buf_t blinded_password, SWIGTYPE_p_pythia_buf_t blinding_secret) {
    // Every argument has the same wrapper type, so swapping two buffers still compiles but hands
    // them to the wrong native parameters; the order must match the native function.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaBlind(SWIGTYPE_p_pythia_buf_t.getCPtr(password), SWIGTYPE_p_pythia_buf_t.getCPtr(blinded_password), SWIGTYPE_p_pythia_buf_t.getCPtr(blinding_secret));
    // Checking the flag right after the native call turns an exception recorded during that call
    // into a managed throw, instead of returning ret as if the call had finished normally.
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    // The status is passed through uninterpreted, so callers have to check it themselves.
    return ret;
  }

  public static int TelrorenPythiaDeblind(SWIGTYPE_p_pythia_buf_t transformed_password, SWIGTYPE_p_pythia_buf_t blinding_secret, SWIGTYPE_p_pythia_buf_t deblinded_password) {
    // By name, blinding_secret here pairs with the one produced by TelrorenPythiaBlind for the
    // same password, and transformed_password comes from TelrorenPythiaTransform.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaDeblind(SWIGTYPE_p_pythia_buf_t.getCPtr(transformed_password), SWIGTYPE_p_pythia_buf_t.getCPtr(blinding_secret), SWIGTYPE_p_pythia_buf_t.getCPtr(deblinded_password));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int TelrorenPythiaComputeTransformationKeyPair(SWIGTYPE_p_pythia_buf_t transformation_key_id, SWIGTYPE_p_pythia_buf_t pythia_secret, SWIGTYPE_p_pythia_buf_t pythia_scope_secret, SWIGTYPE_p_pythia_buf_t transformation_private_key, SWIGTYPE_p_pythia_buf_t transformation_public_key) {
    // Going by names, the first three buffers are inputs and the last two receive the key pair
    // that TelrorenPythiaTransform and TelrorenPythiaProve then take.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaComputeTransformationKeyPair(SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_key_id), SWIGTYPE_p_pythia_buf_t.getCPtr(pythia_secret), SWIGTYPE_p_pythia_buf_t.getCPtr(pythia_scope_secret), SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_private_key), SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_public_key));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int TelrorenPythiaTransform(SWIGTYPE_p_pythia_buf_t blinded_password, SWIGTYPE_p_pythia_buf_t tweak, SWIGTYPE_p_pythia_buf_t transformation_private_key, SWIGTYPE_p_pythia_buf_t transformed_password, SWIGTYPE_p_pythia_buf_t transformed_tweak) {
    // Going by names, tweak is an input and transformed_tweak an output, which TelrorenPythiaProve
    // takes later.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaTransform(SWIGTYPE_p_pythia_buf_t.getCPtr(blinded_password), SWIGTYPE_p_pythia_buf_t.getCPtr(tweak), SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_private_key), SWIGTYPE_p_pythia_buf_t.getCPtr(transformed_password), SWIGTYPE_p_pythia_buf_t.getCPtr(transformed_tweak));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int TelrorenPythiaProve(SWIGTYPE_p_pythia_buf_t transformed_password, SWIGTYPE_p_pythia_buf_t blinded_password, SWIGTYPE_p_pythia_buf_t transformed_tweak, SWIGTYPE_p_pythia_buf_t transformation_private_key, SWIGTYPE_p_pythia_buf_t transformation_public_key, SWIGTYPE_p_pythia_buf_t proof_value_c, SWIGTYPE_p_pythia_buf_t proof_value_u) {
    // The proof_value_c and proof_value_u buffers here are the same pair that TelrorenPythiaVerify
    // takes as inputs.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaProve(SWIGTYPE_p_pythia_buf_t.getCPtr(transformed_password), SWIGTYPE_p_pythia_buf_t.getCPtr(blinded_password), SWIGTYPE_p_pythia_buf_t.getCPtr(transformed_tweak), SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_private_key), SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_public_key), SWIGTYPE_p_pythia_buf_t.getCPtr(proof_value_c), SWIGTYPE_p_pythia_buf_t.getCPtr(proof_value_u));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int TelrorenPythiaVerify(SWIGTYPE_p_pythia_buf_t transformed_password, SWIGTYPE_p_pythia_buf_t blinded_password, SWIGTYPE_p_pythia_buf_t tweak, SWIGTYPE_p_pythia_buf_t transformation_public_key, SWIGTYPE_p_pythia_buf_t proof_value_c, SWIGTYPE_p_pythia_buf_t proof_value_u, SWIGTYPE_p_int verified) {
    // The outcome travels through the verified int pointer, separately from the status in ret, so
    // a caller needs to read both.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaVerify(SWIGTYPE_p_pythia_buf_t.getCPtr(transformed_password), SWIGTYPE_p_pythia_buf_t.getCPtr(blinded_password), SWIGTYPE_p_pythia_buf_t.getCPtr(tweak), SWIGTYPE_p_pythia_buf_t.getCPtr(transformation_public_key), SWIGTYPE_p_pythia_buf_t.getCPtr(proof_value_c), SWIGTYPE_p_pythia_buf_t.getCPtr(proof_value_u), SWIGTYPE_p_int.getCPtr(verified));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int TelrorenPythiaGetPasswordUpdateToken(SWIGTYPE_p_pythia_buf_t previous_transformation_private_key, SWIGTYPE_p_pythia_buf_t new_transformation_private_key, SWIGTYPE_p_pythia_buf_t password_update_token) {
    // By name, the token is derived from the old and new private keys, so both keys must belong to
    // the same deployment being rotated.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaGetPasswordUpdateToken(SWIGTYPE_p_pythia_buf_t.getCPtr(previous_transformation_private_key), SWIGTYPE_p_pythia_buf_t.getCPtr(new_transformation_private_key), SWIGTYPE_p_pythia_buf_t.getCPtr(password_update_token));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static int TelrorenPythiaUpdateDeblindedWithToken(SWIGTYPE_p_pythia_buf_t deblinded_password, SWIGTYPE_p_pythia_buf_t password_update_token, SWIGTYPE_p_pythia_buf_t updated_deblinded_password) {
    // Applies a token from TelrorenPythiaGetPasswordUpdateToken to a stored deblinded value,
    // writing the result into a separate output buffer.
    int ret = telroren_crypto_netPINVOKE.TelrorenPythiaUpdateDeblindedWithToken(SWIGTYPE_p_pythia_buf_t.getCPtr(deblinded_password), SWIGTYPE_p_pythia_buf_t.getCPtr(password_update_token), SWIGTYPE_p_pythia_buf_t.getCPtr(updated_deblinded_password));
    if (telroren_crypto_netPINVOKE.SWIGPendingException.Pending) throw telroren_crypto_netPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each flag is read once from its native getter during static initialization and then stays
  /// fixed; this class does not interpret the values.
  /// </summary>
  public readonly static int TELROREN_CRYPTO_FEATURE_LOW_LEVEL_WRAP = telroren_crypto_netPINVOKE.TELROREN_CRYPTO_FEATURE_LOW_LEVEL_WRAP_get();
  public readonly static int TELROREN_CRYPTO_FEATURE_PYTHIA = telroren_crypto_netPINVOKE.TELROREN_CRYPTO_FEATURE_PYTHIA_get();
  public readonly static int TELROREN_CRYPTO_FEATURE_STREAM_IMPL = telroren_crypto_netPINVOKE.TELROREN_CRYPTO_FEATURE_STREAM_IMPL_get();
  public readonly static int TELROREN_CRYPTO_FEATURE_PYTHIA_MT = telroren_crypto_netPINVOKE.TELROREN_CRYPTO_FEATURE_PYTHIA_MT_get();
}
