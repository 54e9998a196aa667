/*
 * Tests for the PFS value types. Each key, info and session object is built from fixed byte
 * arrays, and the test checks that its getters give those arrays back, that copies match, and that
 * default or optional parts report IsEmpty. A second test checks that a null key passed to the
 * info constructors throws an ApplicationException naming the parameter.
 */
using System;
using Telroren.Crypto.Pfs;

public class PfsTests {
  /// <summary>
  /// Each key holds a different two-byte value, so a getter that returns the wrong field fails the
  /// equality checks.
  /// </summary>
  static readonly byte[] Key1 = { 1, 1 }, Key2 = { 2, 2 }, Key3 = { 3, 3 }, Password = { 9 };

  [Fact]
  public void PfsValuesGiveBackWhatTheyAreBuiltFrom() {
    using var privateKey = new TelrorenPFSPrivateKey(Key1, Password);
    using var privateCopy = new TelrorenPFSPrivateKey(privateKey);
    Assert.Equal(Key1, privateCopy.GetKey());
    Assert.Equal(Password, privateCopy.GetPassword());
    Assert.False(privateCopy.IsEmpty());
    Assert.True(new TelrorenPFSPrivateKey().IsEmpty());
    Assert.Empty(new TelrorenPFSPrivateKey(Key2).GetPassword());

    using var responderPrivate = new TelrorenPFSResponderPrivateInfo(privateKey, new TelrorenPFSPrivateKey(Key2), new TelrorenPFSPrivateKey(Key3));
    Assert.Equal(Key1, responderPrivate.GetIdentityPrivateKey().GetKey());
    Assert.Equal(Key2, responderPrivate.GetLongTermPrivateKey().GetKey());
    Assert.Equal(Key3, responderPrivate.GetOneTimePrivateKey().GetKey());
    Assert.True(new TelrorenPFSResponderPrivateInfo(privateKey, privateKey).GetOneTimePrivateKey().IsEmpty());

    using var identity = new TelrorenPFSPublicKey(Key1);
    using var ephemeral = new TelrorenPFSPublicKey(Key2);
    Assert.True(new TelrorenPFSPublicKey().IsEmpty());
    using var initiator = new TelrorenPFSInitiatorPublicInfo(identity, ephemeral);
    Assert.Equal(Key1, initiator.GetIdentityPublicKey().GetKey());
    Assert.Equal(Key2, initiator.GetEphemeralPublicKey().GetKey());
    using var responderPublic = new TelrorenPFSResponderPublicInfo(identity, ephemeral, new TelrorenPFSPublicKey(Key3));
    Assert.Equal(Key1, responderPublic.GetIdentityPublicKey().GetKey());
    Assert.Equal(Key2, responderPublic.GetLongTermPublicKey().GetKey());
    Assert.Equal(Key3, responderPublic.GetOneTimePublicKey().GetKey());
    Assert.True(new TelrorenPFSResponderPublicInfo(identity, ephemeral).GetOneTimePublicKey().IsEmpty());

    using var session = new TelrorenPFSSession(Key1, Key2, Key3, Password);
    // The getters map to the constructor arguments in order: identifier, encryption secret key,
    // decryption secret key, additional data.
    Assert.Equal(new[] { Key1, Key2, Key3, Password }, new[] { session.GetIdentifier(), session.GetEncryptionSecretKey(), session.GetDecryptionSecretKey(), session.GetAdditionalData() });
    Assert.False(session.IsEmpty());
    Assert.True(new TelrorenPFSSession().IsEmpty());
  }

  [Fact]
  public void NullKeyThrowsThePendingException() {
    using var key = new TelrorenPFSPublicKey(Key1);
    // The exception message contains the parameter name, here identityPublicKey.
    var e = Assert.Throws<ApplicationException>(() => new TelrorenPFSInitiatorPublicInfo(null, key));
    Assert.Contains("identityPublicKey", e.Message);
    // A null key in the second position also throws.
    Assert.Throws<ApplicationException>(() => new TelrorenPFSResponderPrivateInfo(new TelrorenPFSPrivateKey(Key1), null));
  }
}
