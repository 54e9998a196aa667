/*
 * Tests for signing and verifying with TelrorenSigner in one shot and TelrorenSeqSigner in chunks,
 * using fresh P-256 keys. The tests check that signatures from either class verify with the other
 * when both use the same hash. They also check that changed data, another key, another hash or a
 * truncated signature verify false. Unreadable keys and a wrong or missing key password throw
 * instead.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Telroren.Crypto;
using Telroren.Crypto.Foundation;

public class SignerTests {
  /// <summary>
  /// "a message to sign " is 18 bytes, so Data is 900 bytes: 9 chunks of 100 when signing, and 27
  /// chunks of 33 plus one of 9 when verifying.
  /// </summary>
  static readonly byte[] Data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("a message to sign ", 50)));
  static readonly byte[] Password = Encoding.UTF8.GetBytes("key password");

  // An encrypted PKCS#8 P-256 key in PEM, and its SubjectPublicKeyInfo in DER.
  static (byte[] privateKey, byte[] publicKey) NewKey() {
    using var ecdsa = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    var pbe = new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA256, 10000);
    return (Encoding.ASCII.GetBytes(ecdsa.ExportEncryptedPkcs8PrivateKeyPem(Password, pbe)), ecdsa.ExportSubjectPublicKeyInfo());
  }

  /// <summary>
  /// StartSigning must come before the Update calls. Sign then takes the encrypted key and its
  /// password.
  /// </summary>
  static byte[] SignInChunks(TelrorenSeqSigner signer, byte[] privateKey) {
    signer.StartSigning();
    foreach (byte[] chunk in Data.Chunk(100)) signer.Update(chunk);
    return signer.Sign(privateKey, Password);
  }

  static bool VerifyInChunks(TelrorenSeqSigner signer, byte[] signature, byte[] publicKey) {
    // The signature is given when verifying starts, before the data, and Verify takes only the
    // public key.
    signer.StartVerifying(signature);
    foreach (byte[] chunk in Data.Chunk(33)) signer.Update(chunk);
    return signer.Verify(publicKey);
  }

  [Fact]
  public void OneShotSignatureVerifies() {
    var (privateKey, publicKey) = NewKey();
    using var signer = new TelrorenSigner(TelrorenHash.Algorithm.SHA384);
    byte[] signature = signer.Sign(Data, privateKey, Password);
    Assert.True(signer.Verify(Data, signature, publicKey));
    using var seqSigner = new TelrorenSeqSigner(TelrorenHash.Algorithm.SHA384);
    // The sequential verifier needs the same SHA-384 to accept the one-shot signature.
    Assert.True(VerifyInChunks(seqSigner, signature, publicKey));
  }

  [Fact]
  public void SignatureMadeInChunksVerifiesOneShot() {
    var (privateKey, publicKey) = NewKey();
    using var seqSigner = new TelrorenSeqSigner();
    byte[] signature = SignInChunks(seqSigner, privateKey);
    Assert.True(new TelrorenSigner().Verify(Data, signature, publicKey));
    Assert.True(VerifyInChunks(seqSigner, signature, publicKey));
  }

  [Fact]
  public void ChangedDataAnotherKeyOrAnotherHashVerifiesFalse() {
    var (privateKey, publicKey) = NewKey();
    using var signer = new TelrorenSigner(TelrorenHash.Algorithm.SHA256);
    byte[] signature = signer.Sign(Data, privateKey, Password);
    byte[] changed = (byte[])Data.Clone();
    changed[5] ^= 1;
    Assert.False(signer.Verify(changed, signature, publicKey));
    Assert.False(signer.Verify(Data, signature, NewKey().publicKey));
    Assert.False(new TelrorenSigner(TelrorenHash.Algorithm.SHA512).Verify(Data, signature, publicKey));
    using var seqSigner = new TelrorenSeqSigner(TelrorenHash.Algorithm.SHA256);
    Assert.False(VerifyInChunks(seqSigner, signature.Take(signature.Length - 1).ToArray(), publicKey));
  }

  [Fact]
  public void PlainDerKeySignsWithoutPassword() {
    using var ecdsa = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    using var signer = new TelrorenSigner();
    byte[] signature = signer.Sign(Data, ecdsa.ExportPkcs8PrivateKey());
    // .NET accepts the signature as SHA-256 in DER sequence format, which fixes the default hash
    // and signature encoding. A plain PKCS#8 key needs no password.
    Assert.True(ecdsa.VerifyData(Data, signature, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence));
  }

  [Fact]
  public void UnreadableKeyOrWrongOrMissingPasswordThrows() {
    var (privateKey, publicKey) = NewKey();
    using var signer = new TelrorenSigner();
    Assert.Throws<ApplicationException>(() => signer.Sign(Data, privateKey, Encoding.UTF8.GetBytes("wrong")));
    Assert.Throws<ApplicationException>(() => signer.Sign(Data, privateKey));
    Assert.Throws<ApplicationException>(() => signer.Sign(Data, new byte[] { 1, 2, 3 }));
    // An unreadable public key throws with "public key" in the message instead of returning false.
    var e = Assert.Throws<ApplicationException>(() => signer.Verify(Data, new byte[8], new byte[] { 1, 2, 3 }));
    Assert.Contains("public key", e.Message);
    using var seqSigner = new TelrorenSeqSigner();
    seqSigner.StartSigning();
    // The sequential signer also throws on a wrong password, when Sign is called.
    Assert.Throws<ApplicationException>(() => seqSigner.Sign(privateKey, Encoding.UTF8.GetBytes("wrong")));
  }
}
