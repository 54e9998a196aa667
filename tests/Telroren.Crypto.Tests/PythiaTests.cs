/*
 * Tests for the Pythia protocol, run through both the high-level TelrorenPythia wrapper and the
 * raw native bindings. Deblinded runs a password through blind, transform with a key, then
 * deblind. The tests check that the result depends only on password, tweak and key; that a proof
 * verifies and fails when any input changes; that an update token moves a deblinded value to a new
 * key; and that invalid inputs throw. The last test repeats the round on hand-built native
 * pythia_buf_t buffers and compares its result with the high-level one. The wrapper instance and
 * both key pairs are static and shared by all tests.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Telroren.Crypto.Pythia;

public class PythiaTests {
  static byte[] B(string s) => Encoding.UTF8.GetBytes(s);
  static readonly TelrorenPythia Pythia = new TelrorenPythia();
  static readonly TelrorenPythiaTransformationKeyPair Key = Pythia.ComputeTransformationKeyPair(B("key id"), B("pythia secret"), B("scope secret"));
  static readonly TelrorenPythiaTransformationKeyPair OtherKey = Pythia.ComputeTransformationKeyPair(B("key id 2"), B("pythia secret"), B("scope secret"));

  static byte[] Deblinded(string password, string tweak, TelrorenPythiaTransformationKeyPair key) {
    using var blind = Pythia.Blind(B(password));
    using var transform = Pythia.Transform(blind.BlindedPassword(), B(tweak), key.PrivateKey());
    return Pythia.Deblind(transform.TransformedPassword(), blind.BlindingSecret());
  }

  [Fact]
  public void FullRoundDeblindsTheSameValueAndItsProofVerifies() {
    byte[] deblinded = Deblinded("password", "tweak", Key);
    // A key pair copied through its copy constructor gives the same result as the original.
    Assert.Equal(deblinded, Deblinded("password", "tweak", new TelrorenPythiaTransformationKeyPair(Key)));
    Assert.NotEqual(deblinded, Deblinded("password2", "tweak", Key));
    Assert.NotEqual(deblinded, Deblinded("password", "tweak2", Key));
    Assert.NotEqual(deblinded, Deblinded("password", "tweak", OtherKey));

    using var blind = Pythia.Blind(B("password"));
    using var transform = Pythia.Transform(blind.BlindedPassword(), B("tweak"), Key.PrivateKey());
    using var proof = Pythia.Prove(transform.TransformedPassword(), blind.BlindedPassword(), transform.TransformedTweak(), Key);
    byte[] transformed = transform.TransformedPassword(), blinded = blind.BlindedPassword(), c = proof.ProofValueC(), u = proof.ProofValueU();
    Assert.True(Pythia.Verify(transformed, blinded, B("tweak"), Key.PublicKey(), c, u));
    Assert.False(Pythia.Verify(transformed, blinded, B("tweak"), OtherKey.PublicKey(), c, u));
    Assert.False(Pythia.Verify(transformed, blinded, B("tweak2"), Key.PublicKey(), c, u));
    // Swapping c and u fails, so the order of the proof values matters.
    Assert.False(Pythia.Verify(transformed, blinded, B("tweak"), Key.PublicKey(), u, c));
    // A fresh blinding of the same password gives another blinded value, so the proof is tied to
    // the exact blinded input.
    Assert.False(Pythia.Verify(transformed, Pythia.Blind(B("password")).BlindedPassword(), B("tweak"), Key.PublicKey(), c, u));
  }

  [Fact]
  public void UpdatedDeblindedValueEqualsAFreshOneUnderTheNewKey() {
    byte[] token = new TelrorenPythia(Pythia).GetPasswordUpdateToken(Key.PrivateKey(), OtherKey.PrivateKey());
    byte[] updated = Pythia.UpdateDeblindedWithToken(Deblinded("password", "tweak", Key), token);
    Assert.Equal(Deblinded("password", "tweak", OtherKey), updated);
  }

  [Fact]
  public void ValuesThatAreNoGroupElementOrScalarThrow() {
    using var blind = Pythia.Blind(B("password"));
    var e = Assert.Throws<ApplicationException>(() => Pythia.Transform(new byte[33], B("tweak"), Key.PrivateKey()));
    Assert.Contains("group element", e.Message);
    Assert.Throws<ApplicationException>(() => Pythia.Transform(blind.BlindedPassword(), B("tweak"), new byte[32]));
    Assert.Throws<ApplicationException>(() => Pythia.Verify(blind.BlindedPassword(), blind.BlindedPassword(), B("tweak"), new byte[] { 2, 1 }, new byte[32], new byte[32]));
    Assert.Throws<ApplicationException>(() => Pythia.UpdateDeblindedWithToken(new byte[] { 5 }, Key.PrivateKey()));
  }

  [Fact]
  public void ResultClassesAreBuiltFromBytesAndCopied() {
    using var blind = new TelrorenPythiaBlindResult(new TelrorenPythiaBlindResult(B("a"), B("b")));
    using var transform = new TelrorenPythiaTransformResult(new TelrorenPythiaTransformResult(B("c"), B("d")));
    using var proof = new TelrorenPythiaProveResult(new TelrorenPythiaProveResult(B("e"), B("f")));
    using var key = new TelrorenPythiaTransformationKeyPair(new TelrorenPythiaTransformationKeyPair(B("g"), B("h")));
    Assert.Equal("abcdefgh", string.Concat(new[] { blind.BlindedPassword(), blind.BlindingSecret(), transform.TransformedPassword(), transform.TransformedTweak(),
      proof.ProofValueC(), proof.ProofValueU(), key.PrivateKey(), key.PublicKey() }.Select(Encoding.UTF8.GetString)));
    // The context copy is only checked to construct and dispose without throwing.
    using var context = new TelrorenPythiaContext(new TelrorenPythiaContext());
  }

  // A pythia_buf_t { uint8_t *p; size_t allocated; size_t len; } with its bytes, in native memory.
  sealed class NativeBuffer : IDisposable {
    /// <summary>
    /// Start of the struct block: p at offset 0, allocated at IntPtr.Size, len at 2 * IntPtr.Size.
    /// This assumes size_t is pointer-sized.
    /// </summary>
    readonly IntPtr buf;
    public readonly SWIGTYPE_p_pythia_buf_t Pointer;

    public NativeBuffer(int allocated, byte[] value = null) {
      buf = Marshal.AllocHGlobal(3 * IntPtr.Size);
      // The data block of the given capacity. Its address is stored in p.
      Marshal.WriteIntPtr(buf, Marshal.AllocHGlobal(allocated));
      Marshal.WriteIntPtr(buf, IntPtr.Size, allocated);
      // len is 0 when no value is given, so the native code sees an empty output buffer with full
      // capacity.
      Marshal.WriteIntPtr(buf, 2 * IntPtr.Size, value?.Length ?? 0);
      if (value != null) Marshal.Copy(value, 0, Marshal.ReadIntPtr(buf), value.Length);
      Pointer = new SWIGTYPE_p_pythia_buf_t(buf, false);
    }

    public byte[] Value {
      get {
        // len is read again on each get, so after a native call it gives the size the call wrote.
        byte[] value = new byte[(int)Marshal.ReadIntPtr(buf, 2 * IntPtr.Size)];
        Marshal.Copy(Marshal.ReadIntPtr(buf), value, 0, value.Length);
        return value;
      }
    }

    /// <summary>
    /// The data block is freed first because its address is read from the struct. Freeing the
    /// struct first would mean reading freed memory.
    /// </summary>
    public void Dispose() {
      Marshal.FreeHGlobal(Marshal.ReadIntPtr(buf));
      Marshal.FreeHGlobal(buf);
    }
  }

  [Fact]
  public void LowLevelRoundOnNativeBuffers() {
    // The binding reports the Pythia feature as built in (1). Otherwise the native calls below
    // would be meaningless.
    Assert.Equal(1, telroren_crypto_net.TELROREN_CRYPTO_FEATURE_PYTHIA);
    using NativeBuffer password = new(16, B("password")), tweak = new(16, B("tweak")), id = new(16, B("key id")),
      secret = new(16, B("pythia secret")), scope = new(16, B("scope secret")), privateKey = new(32), publicKey = new(33),
      blinded = new(33), blindingSecret = new(32), transformed = new(33), transformedTweak = new(32), deblinded = new(33),
      c = new(32), u = new(32), tooSmall = new(32);
    // Each native call returns 0 on success. The output capacities are 32 bytes for scalars and 33
    // for group elements.
    Assert.Equal(0, telroren_crypto_net.TelrorenPythiaComputeTransformationKeyPair(id.Pointer, secret.Pointer, scope.Pointer, privateKey.Pointer, publicKey.Pointer));
    Assert.Equal(0, telroren_crypto_net.TelrorenPythiaBlind(password.Pointer, blinded.Pointer, blindingSecret.Pointer));
    Assert.Equal(0, telroren_crypto_net.TelrorenPythiaTransform(blinded.Pointer, tweak.Pointer, privateKey.Pointer, transformed.Pointer, transformedTweak.Pointer));
    Assert.Equal(0, telroren_crypto_net.TelrorenPythiaDeblind(transformed.Pointer, blindingSecret.Pointer, deblinded.Pointer));
    // The native round gives the same bytes as the wrapper round, so both paths agree.
    Assert.Equal(Deblinded("password", "tweak", Key), deblinded.Value);
    Assert.Equal(0, telroren_crypto_net.TelrorenPythiaProve(transformed.Pointer, blinded.Pointer, transformedTweak.Pointer, privateKey.Pointer, publicKey.Pointer, c.Pointer, u.Pointer));
    // The native int that receives the verify flag is freed in finally, even when an assert
    // throws.
    IntPtr verified = Marshal.AllocHGlobal(sizeof(int));
    try {
      Assert.Equal(0, telroren_crypto_net.TelrorenPythiaVerify(transformed.Pointer, blinded.Pointer, tweak.Pointer, publicKey.Pointer, c.Pointer, u.Pointer, new SWIGTYPE_p_int(verified, false)));
      Assert.Equal(1, Marshal.ReadInt32(verified));
    } finally {
      Marshal.FreeHGlobal(verified);
    }
    // The deblinded output needs 33 bytes but tooSmall holds 32, so the call returns a nonzero
    // error.
    Assert.NotEqual(0, telroren_crypto_net.TelrorenPythiaDeblind(transformed.Pointer, blindingSecret.Pointer, tooSmall.Pointer));
    // Plain password bytes are not a group element, so Transform fails with a nonzero code.
    Assert.NotEqual(0, telroren_crypto_net.TelrorenPythiaTransform(password.Pointer, tweak.Pointer, privateKey.Pointer, transformed.Pointer, transformedTweak.Pointer));
  }
}
