namespace Telroren.Crypto.Foundation {

/// <summary>
/// Hash algorithms the signers use; the values cross to native code as int.
/// </summary>
public static class TelrorenHash {
  public enum Algorithm {
    MD5 = 0,
    SHA1 = 1,
    SHA224 = 2,
    SHA256 = 3,
    SHA384 = 4,
    SHA512 = 5
  }
}

}
