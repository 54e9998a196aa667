// Encrypts the message given on the command line for a password and for a key recipient, then
// decrypts it both ways with TelrorenSeqCipher and prints what came back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Telroren.Crypto;

// Joins all command-line arguments with spaces into the message, or uses the fixed greeting when
// none are given.
byte[] message = Encoding.UTF8.GetBytes(args.Length > 0 ? string.Join(" ", args) : "Hello from Telroren.Crypto");
byte[] password = Encoding.UTF8.GetBytes("example password");
byte[] recipientId = Encoding.UTF8.GetBytes("recipient-1");
// One P-256 key pair serves both sides: its public half is added as a recipient at encryption, its
// private half is used for the second decryption.
using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);

// Feeds data through Process in chunks of at most 16 bytes, then appends what Finish returns; both
// encryption and decryption go through this helper.
byte[] Run(TelrorenSeqCipher cipher, byte[] data) {
  var output = new List<byte>();
  foreach (byte[] chunk in data.Chunk(16)) output.AddRange(cipher.Process(chunk));
  output.AddRange(cipher.Finish());
  return output.ToArray();
}

byte[] encrypted;
using (var cipher = new TelrorenSeqCipher()) {
  cipher.AddPasswordRecipient(password);
  cipher.AddKeyRecipient(recipientId, key.ExportSubjectPublicKeyInfo());
  // The bytes returned by StartEncryption go ahead of the processed message in the output.
  encrypted = cipher.StartEncryption().Concat(Run(cipher, message)).ToArray();
}
Console.WriteLine($"encrypted: {encrypted.Length} bytes");

using (var cipher = new TelrorenSeqCipher()) {
  cipher.StartDecryptionWithPassword(password);
  Console.WriteLine($"with the password: {Encoding.UTF8.GetString(Run(cipher, encrypted))}");
}
using (var cipher = new TelrorenSeqCipher()) {
  // Uses the same recipientId passed to AddKeyRecipient, with the PKCS#8 export of the same key.
  cipher.StartDecryptionWithKey(recipientId, key.ExportPkcs8PrivateKey());
  Console.WriteLine($"with the key: {Encoding.UTF8.GetString(Run(cipher, encrypted))}");
}
