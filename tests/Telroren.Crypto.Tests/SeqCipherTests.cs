/*
 * Tests for TelrorenSeqCipher streaming encryption to public-key and password recipients. Encrypt
 * adds the recipients, writes the header from StartEncryption and then the processed data. The
 * decrypt helpers start with a key or a password and feed the message through Run in 7-byte
 * chunks. The tests cover several recipient types, the message layout, and the errors for a
 * missing recipient, a wrong key or password, changed data and truncation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Telroren.Crypto;

public class SeqCipherTests {
  static readonly byte[] Password = Encoding.UTF8.GetBytes("content password");
  static readonly byte[] KeyPassword = Encoding.UTF8.GetBytes("key password");
  static readonly byte[] Alice = Encoding.UTF8.GetBytes("alice"), Bob = Encoding.UTF8.GetBytes("bob");

  /// <summary>
  /// Every Process output is appended in order, and Finish comes last so the remaining output is
  /// flushed after the final chunk.
  /// </summary>
  static byte[] Run(TelrorenSeqCipher cipher, byte[] data, int chunkSize) {
    var output = new List<byte>();
    foreach (byte[] chunk in data.Chunk(chunkSize)) output.AddRange(cipher.Process(chunk));
    output.AddRange(cipher.Finish());
    return output.ToArray();
  }

  static byte[] Encrypt(byte[] plain, Action<TelrorenSeqCipher> addRecipients) {
    using var cipher = new TelrorenSeqCipher();
    addRecipients(cipher);
    // The header from StartEncryption must come before the encrypted content. The plaintext is fed
    // in 1000-byte chunks.
    return cipher.StartEncryption().Concat(Run(cipher, plain, 1000)).ToArray();
  }

  static byte[] DecryptWithKey(byte[] encrypted, byte[] id, byte[] privateKey, byte[] password = null) {
    using var cipher = new TelrorenSeqCipher();
    if (password == null) cipher.StartDecryptionWithKey(id, privateKey);
    else cipher.StartDecryptionWithKey(id, privateKey, password);
    // 7-byte chunks put chunk edges inside the header and inside the content, so decryption has to
    // buffer across chunks.
    return Run(cipher, encrypted, 7);
  }

  static byte[] DecryptWithPassword(byte[] encrypted, byte[] password) {
    using var cipher = new TelrorenSeqCipher();
    cipher.StartDecryptionWithPassword(password);
    return Run(cipher, encrypted, 7);
  }

  [Fact]
  public void KeyRecipientsDecryptInChunks() {
    using var ec = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    using var rsa = RSA.Create(2048);
    byte[] plain = RandomNumberGenerator.GetBytes(100 * 1024);
    byte[] encrypted = Encrypt(plain, c => {
      c.AddKeyRecipient(Alice, ec.ExportSubjectPublicKeyInfo());
      // Alice's key is given as DER and Bob's as PEM text, so both encodings are accepted.
      c.AddKeyRecipient(Bob, Encoding.ASCII.GetBytes(rsa.ExportSubjectPublicKeyInfoPem()));
      c.AddPasswordRecipient(Password);
    });
    var pbe = new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA256, 10000);
    Assert.Equal(plain, DecryptWithKey(encrypted, Alice, ec.ExportEncryptedPkcs8PrivateKey(KeyPassword, pbe), KeyPassword));
    Assert.Equal(plain, DecryptWithKey(encrypted, Bob, rsa.ExportPkcs8PrivateKey()));
    Assert.Equal(plain, DecryptWithPassword(encrypted, Password));
  }

  [Fact]
  public void PasswordRecipientDecrypts() {
    byte[] plain = Encoding.UTF8.GetBytes("a short secret");
    byte[] encrypted = Encrypt(plain, c => c.AddPasswordRecipient(Password));
    // DefineSize measures the leading ContentInfo SEQUENCE, which is the header. The rest is the
    // encrypted content.
    byte[] contentInfo = encrypted.Take((int)Telroren.Crypto.Foundation.Cms.TelrorenCMSContentInfo.DefineSize(encrypted)).ToArray();
    // The content is 16 bytes longer than the plaintext. For the 14-byte "a short secret", 30
    // bytes follow the header.
    Assert.Equal(plain.Length + 16, encrypted.Length - contentInfo.Length);
    using var cipher = new TelrorenSeqCipher();
    cipher.StartDecryptionWithPassword(Password);
    // The whole message in one chunk decrypts as well.
    Assert.Equal(plain, Run(cipher, encrypted, encrypted.Length));
  }

  [Fact]
  public void NoRecipientUnknownIdOrWrongKeyThrows() {
    using var ec = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    using var other = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    using (var cipher = new TelrorenSeqCipher()) {
      // Starting encryption with no recipient throws.
      Assert.Throws<ApplicationException>(() => cipher.StartEncryption());
    }
    byte[] encrypted = Encrypt(new byte[100], c => c.AddKeyRecipient(Alice, ec.ExportSubjectPublicKeyInfo()));
    var e = Assert.Throws<ApplicationException>(() => DecryptWithKey(encrypted, Bob, ec.ExportPkcs8PrivateKey()));
    Assert.Contains("recipient", e.Message);
    Assert.Throws<ApplicationException>(() => DecryptWithKey(encrypted, Alice, other.ExportPkcs8PrivateKey()));
    Assert.Throws<ApplicationException>(() => DecryptWithPassword(encrypted, Password));
  }

  [Fact]
  public void WrongPasswordOrChangedDataThrows() {
    byte[] encrypted = Encrypt(new byte[100], c => c.AddPasswordRecipient(Password));
    Assert.Throws<ApplicationException>(() => DecryptWithPassword(encrypted, Encoding.UTF8.GetBytes("wrong")));
    byte[] changed = (byte[])encrypted.Clone();
    // For a 100-byte plaintext the content is 116 bytes, so flipping a bit 30 bytes from the end
    // lands inside it. Decryption throws with "changed" in the message.
    changed[changed.Length - 30] ^= 1;
    var e = Assert.Throws<ApplicationException>(() => DecryptWithPassword(changed, Password));
    Assert.Contains("changed", e.Message);
    // Dropping the last byte also throws instead of returning partial plaintext.
    Assert.Throws<ApplicationException>(() => DecryptWithPassword(encrypted.Take(encrypted.Length - 1).ToArray(), Password));
  }
}
