/*
 * Tests for the foundation layer: the random generator, the CMS structure classes and the DER
 * length helper. The random test checks byte output, a copied generator and ranged numbers. The
 * CMS tests check that copy constructors copy deeply, that a nested getter gives a live view of
 * its owner, and that null arguments throw. Each test builds its own objects and disposes them
 * with using.
 */
using System;
using System.Linq;
using Telroren.Crypto.Foundation;
using Telroren.Crypto.Foundation.Cms;

public class FoundationTests {
  [Fact]
  public void RandomGivesBytesAndNumbersInRange() {
    using var random = new TelrorenRandom("personal info");
    using var copy = new TelrorenRandom(random);
    byte[] first = random.Randomize(32), second = copy.Randomize(32);
    Assert.Equal(32, first.Length);
    Assert.NotEqual(first, second);
    Assert.NotEqual(random.Randomize(), random.Randomize());
    uint[] values = Enumerable.Range(0, 200).Select(_ => copy.Randomize(10, 13)).ToArray();
    Assert.All(values, v => Assert.InRange(v, 10u, 13u));
    Assert.Equal(4, values.Distinct().Count());
  }

  [Fact]
  public void CmsStructuresKeepAndCopyWhatIsSet() {
    using var info = new TelrorenCMSContentInfo();
    using (var content = new TelrorenCMSContent { ContentType = TelrorenCMSContent.Type.EnvelopedData, Content = new byte[] { 1, 2, 3 } }) {
      info.CmsContent = content;
    }
    info.CustomParams = new TelrorenCustomParams();
    using var infoCopy = new TelrorenCMSContentInfo(info);
    info.CmsContent.Content = new byte[] { 9 };
    Assert.Equal(TelrorenCMSContent.Type.EnvelopedData, infoCopy.CmsContent.ContentType);
    Assert.Equal(new byte[] { 1, 2, 3 }, infoCopy.CmsContent.Content);
    Assert.NotNull(infoCopy.CustomParams);

    using var recipient = new TelrorenCMSKeyTransRecipient { RecipientIdentifier = new byte[] { 1 }, KeyEncryptionAlgorithm = new byte[] { 2 }, EncryptedKey = new byte[] { 3 } };
    using var recipientCopy = new TelrorenCMSKeyTransRecipient(recipient);
    Assert.Equal(new byte[] { 1, 2, 3 }, recipientCopy.RecipientIdentifier.Concat(recipientCopy.KeyEncryptionAlgorithm).Concat(recipientCopy.EncryptedKey));

    using var envelope = new TelrorenCMSEnvelopedData();
    using (var encrypted = new TelrorenCMSEncryptedContent { ContentEncryptionAlgorithm = new byte[] { 4 }, EncryptedContent = new byte[] { 5, 6 } }) {
      // The envelope receives a copy, and the source object is disposed right after the block.
      envelope.EncryptedContent = new TelrorenCMSEncryptedContent(encrypted);
    }
    using var envelopeCopy = new TelrorenCMSEnvelopedData(envelope);
    Assert.Equal(new byte[] { 4 }, envelopeCopy.EncryptedContent.ContentEncryptionAlgorithm);
    Assert.Equal(new byte[] { 5, 6 }, envelopeCopy.EncryptedContent.EncryptedContent);
  }

  [Fact]
  public void NestedGetterIsAViewOfItsOwnersCurrentValue() {
    using var info = new TelrorenCMSContentInfo();
    TelrorenCMSContent view = info.CmsContent;
    info.CmsContent = new TelrorenCMSContent { Content = new byte[] { 7 } };
    Assert.Equal(new byte[] { 7 }, view.Content);
    view.ContentType = TelrorenCMSContent.Type.SignedData;
    Assert.Equal(TelrorenCMSContent.Type.SignedData, info.CmsContent.ContentType);
  }

  [Fact]
  public void DefineSizeMeasuresTheLeadingDerSequence() {
    byte[] sequence = new byte[] { 0x30, 0x82, 0x01, 0x00 }.Concat(new byte[256]).ToArray();
    Assert.Equal(260u, TelrorenCMSContentInfo.DefineSize(sequence.Concat(new byte[] { 1, 2, 3 }).ToArray()));
    // Short form: a length byte of 0x02 plus the 2 header bytes gives 4.
    Assert.Equal(4u, TelrorenCMSContentInfo.DefineSize(new byte[] { 0x30, 0x02, 0x05, 0x00 }));
    Assert.Equal(0u, TelrorenCMSContentInfo.DefineSize(new byte[] { 0x04, 0x02, 0x05, 0x00 }));
    Assert.Equal(0u, TelrorenCMSContentInfo.DefineSize(new byte[0]));
  }

  [Fact]
  public void NullObjectWhereOneIsNeededThrows() {
    using var info = new TelrorenCMSContentInfo();
    var e = Assert.Throws<ApplicationException>(() => info.CmsContent = null);
    Assert.Contains("null", e.Message);
    Assert.Throws<ApplicationException>(() => new TelrorenCMSContent(null));
  }
}
