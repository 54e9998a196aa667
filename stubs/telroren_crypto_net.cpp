// Stand-in for the native telroren_crypto_net library that the C# proxies in src/ call. The real
// library cannot be had here; this file exports, as extern "C", each entry point that
// telroren_crypto_netPINVOKE declares and does the work over OpenSSL's libcrypto.
// Pythia runs in the prime-order P-256 group with no pairing: no served package gives a pairing to
// native code here. The tweak enters the transformation as a scalar hash.
#include <openssl/core_names.h>
#include <openssl/decoder.h>
#include <openssl/ec.h>
#include <openssl/err.h>
#include <openssl/evp.h>
#include <openssl/obj_mac.h>
#include <openssl/rand.h>
#include <openssl/rsa.h>
#include <openssl/x509.h>

#include <algorithm>
#include <cstdint>
#include <cstring>
#include <initializer_list>
#include <memory>
#include <stdexcept>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

using Bytes = std::vector<unsigned char>;

struct Error : std::runtime_error {
  using std::runtime_error::runtime_error;
};

// ---- the boundary: callbacks that telroren_crypto_netPINVOKE registers when it loads ----

static void *(*array_data)(void *handle);
static int (*array_length)(void *handle);
static void *(*array_create)(const void *data, int length);
static void (*raise_pending)(const char *message);

EXPORT void SWIGRegisterCallbacks_telroren_crypto_net(void *(*data)(void *), int (*length)(void *),
                                                      void *(*create)(const void *, int),
                                                      void (*pending)(const char *)) {
  array_data = data;
  array_length = length;
  array_create = create;
  raise_pending = pending;
}

// A byte[] argument: a pinned GCHandle whose target may be null, read as empty.
static Bytes in(void *handle) {
  auto *p = handle ? static_cast<unsigned char *>(array_data(handle)) : nullptr;
  return p ? Bytes(p, p + array_length(handle)) : Bytes();
}

// A byte[] result: a new managed array, handed back as a GCHandle that the proxy frees.
static void *out(const Bytes &b) { return array_create(b.data(), static_cast<int>(b.size())); }

// Runs an entry point's body; an error becomes the pending exception and a zero result.
template <class F> static auto guard(F f) -> decltype(f()) {
  try {
    return f();
  } catch (const std::exception &e) {
    ERR_clear_error();
    raise_pending(e.what());
  }
  return decltype(f())();
}

template <class T> static T &obj(void *p, const char *name = "object") {
  if (!p) throw Error(std::string(name) + " is null");
  return *static_cast<T *>(p);
}

static void check(bool ok, const char *what) {
  if (!ok) throw Error(what);
}

struct Free {
  void operator()(EVP_PKEY *p) { EVP_PKEY_free(p); }
  void operator()(EVP_PKEY_CTX *p) { EVP_PKEY_CTX_free(p); }
  void operator()(EVP_MD_CTX *p) { EVP_MD_CTX_free(p); }
  void operator()(EVP_CIPHER_CTX *p) { EVP_CIPHER_CTX_free(p); }
  void operator()(EVP_RAND *p) { EVP_RAND_free(p); }
  void operator()(EVP_RAND_CTX *p) { EVP_RAND_CTX_free(p); }
  void operator()(OSSL_DECODER_CTX *p) { OSSL_DECODER_CTX_free(p); }
  void operator()(BIGNUM *p) { BN_clear_free(p); }
  void operator()(BN_CTX *p) { BN_CTX_free(p); }
  void operator()(EC_POINT *p) { EC_POINT_free(p); }
};
template <class T> using Ptr = std::unique_ptr<T, Free>;

static Bytes cat(std::initializer_list<Bytes> parts) {
  Bytes r;
  for (const Bytes &p : parts) r.insert(r.end(), p.begin(), p.end());
  return r;
}

static Bytes random_bytes(size_t n) {
  Bytes b(n);
  check(RAND_bytes(b.data(), static_cast<int>(n)) == 1, "random generation failed");
  return b;
}

#define DELETE(name, T) \
  EXPORT void delete_##name(void *self) { delete static_cast<T *>(self); }
#define NEW(fn, T) \
  EXPORT void *fn() { return guard([&] { return new T(); }); }
#define COPY(fn, T) \
  EXPORT void *fn(void *other) { return guard([&] { return new T(obj<T>(other, "other")); }); }
#define UPCAST(name, T, Base) \
  EXPORT void *name##_SWIGUpcast(void *p) { return static_cast<Base *>(static_cast<T *>(p)); }
#define BYTES_GET(fn, T, member) \
  EXPORT void *fn(void *self) { return guard([&] { return out(obj<T>(self).member); }); }
#define BYTES_FIELD(name, T, member)                                                           \
  BYTES_GET(name##_get, T, member)                                                             \
  EXPORT void name##_set(void *self, void *value) {                                            \
    guard([&] { obj<T>(self).member = in(value); });                                           \
  }
#define GETTER(fn, T, member) \
  EXPORT void *fn(void *self) { return guard([&] { return &obj<T>(self).member; }); }
#define OBJECT_FIELD(name, T, member, Field)                                                   \
  GETTER(name##_get, T, member)                                                                \
  EXPORT void name##_set(void *self, void *value) {                                            \
    guard([&] { obj<T>(self).member = obj<Field>(value, "value"); });                          \
  }

// ---- foundation: random ----

struct Random {
  std::string personalInfo;
  Ptr<EVP_RAND_CTX> drbg;

  explicit Random(std::string info) : personalInfo(std::move(info)) {
    Ptr<EVP_RAND> rand(EVP_RAND_fetch(nullptr, "CTR-DRBG", nullptr));
    if (rand) drbg.reset(EVP_RAND_CTX_new(rand.get(), RAND_get0_primary(nullptr)));
    OSSL_PARAM params[] = {
        OSSL_PARAM_construct_utf8_string(OSSL_DRBG_PARAM_CIPHER, const_cast<char *>("AES-256-CTR"), 0),
        OSSL_PARAM_construct_end()};
    check(drbg && EVP_RAND_instantiate(drbg.get(), 256, 0,
                                       reinterpret_cast<const unsigned char *>(personalInfo.data()),
                                       personalInfo.size(), params),
          "cannot start the random generator");
  }
  Random(const Random &other) : Random(other.personalInfo) {}

  Bytes randomize(size_t n) {
    Bytes b(n);
    for (size_t done = 0; done < n; done += 65536)
      check(EVP_RAND_generate(drbg.get(), b.data() + done, std::min<size_t>(65536, n - done), 256, 0,
                              nullptr, 0),
            "random generation failed");
    return b;
  }
  uint32_t randomize() {
    Bytes b = randomize(4);
    return uint32_t(b[0]) << 24 | uint32_t(b[1]) << 16 | uint32_t(b[2]) << 8 | b[3];
  }
  uint32_t randomize(uint32_t min, uint32_t max) {
    if (min > max) throw Error("min is greater than max");
    uint64_t range = uint64_t(max) - min + 1, limit = (uint64_t(1) << 32) / range * range, v;
    do v = randomize();
    while (v >= limit);
    return min + uint32_t(v % range);
  }
};

EXPORT void *new_telroren_crypto_foundation_TelrorenRandom__SWIG_0(const char *personalInfo) {
  return guard([&] { return new Random(personalInfo ? personalInfo : ""); });
}
COPY(new_telroren_crypto_foundation_TelrorenRandom__SWIG_1, Random)
DELETE(telroren_crypto_foundation_TelrorenRandom, Random)
EXPORT void *telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_0(void *self, uint32_t bytesNum) {
  return guard([&] { return out(obj<Random>(self).randomize(size_t(bytesNum))); });
}
EXPORT uint32_t telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_1(void *self) {
  return guard([&] { return obj<Random>(self).randomize(); });
}
EXPORT uint32_t telroren_crypto_foundation_TelrorenRandom_Randomize__SWIG_2(void *self, uint32_t min, uint32_t max) {
  return guard([&] { return obj<Random>(self).randomize(min, max); });
}

// ---- foundation: DER, as the CMS structures and the cipher's content info use it ----

static Bytes der(unsigned char tag, const Bytes &content) {
  Bytes len;
  if (content.size() < 0x80) {
    len = {static_cast<unsigned char>(content.size())};
  } else {
    for (size_t n = content.size(); n; n >>= 8) len.insert(len.begin(), static_cast<unsigned char>(n));
    len.insert(len.begin(), static_cast<unsigned char>(0x80 | len.size()));
  }
  return cat({{tag}, len, content});
}

static Bytes der_uint(uint32_t v) {
  Bytes b;
  do b.insert(b.begin(), static_cast<unsigned char>(v)), v >>= 8;
  while (v);
  if (b[0] & 0x80) b.insert(b.begin(), 0);
  return der(0x02, b);
}

// The size of the DER element (tag, length and content) that starts data, and of its header in
// head; 0 where its header is incomplete or holds no definite length.
static size_t der_size(const unsigned char *p, size_t n, size_t *head = nullptr) {
  if (n < 2) return 0;
  size_t len = p[1], headSize = 2;
  if (len & 0x80) {
    size_t k = len & 0x7f;
    if (k == 0 || k > 4 || n < 2 + k) return 0;
    len = 0;
    for (size_t i = 0; i < k; i++) len = len << 8 | p[2 + i];
    headSize += k;
  }
  if (head) *head = headSize;
  return headSize + len;
}

static size_t sequence_size(const Bytes &data) {
  return data.empty() || data[0] != 0x30 ? 0 : der_size(data.data(), data.size());
}

struct DerReader {
  Bytes b;
  size_t pos = 0;
  explicit DerReader(Bytes bytes) : b(std::move(bytes)) {}
  bool done() const { return pos == b.size(); }
  Bytes take(unsigned char tag) {
    const unsigned char *p = b.data() + pos;
    size_t n = b.size() - pos, head = 0, size = der_size(p, n, &head);
    if (!size || size > n || p[0] != tag) throw Error("malformed content info");
    pos += size;
    return Bytes(p + head, p + size);
  }
  uint32_t integer() {
    uint32_t v = 0;
    for (unsigned char c : take(0x02)) v = v << 8 | c;
    return v;
  }
};

// ---- foundation: ASN.1 and CMS structures ----

struct Asn1Compatible {
  virtual ~Asn1Compatible() = default;
};
struct CMSContent : Asn1Compatible {
  int contentType = 0;
  Bytes content;
};
struct CustomParams {};
struct CMSContentInfo : Asn1Compatible {
  CMSContent cmsContent;
  CustomParams customParams;
};
struct CMSEncryptedContent : Asn1Compatible {
  Bytes contentEncryptionAlgorithm, encryptedContent;
};
struct CMSKeyTransRecipient : Asn1Compatible {
  Bytes recipientIdentifier, keyEncryptionAlgorithm, encryptedKey;
};
struct CMSPasswordRecipient : Asn1Compatible {
  Bytes keyDerivationAlgorithm, keyEncryptionAlgorithm, encryptedKey;
};
using KeyTransRecipients = std::vector<CMSKeyTransRecipient>;
using PasswordRecipients = std::vector<CMSPasswordRecipient>;
struct CMSEnvelopedData : Asn1Compatible {
  KeyTransRecipients keyTransRecipients;
  PasswordRecipients passwordRecipients;
  CMSEncryptedContent encryptedContent;
};

DELETE(telroren_crypto_foundation_asn1_TelrorenAsn1Compatible, Asn1Compatible)

NEW(new_telroren_crypto_foundation_cms_TelrorenCMSContent__SWIG_0, CMSContent)
COPY(new_telroren_crypto_foundation_cms_TelrorenCMSContent__SWIG_1, CMSContent)
DELETE(telroren_crypto_foundation_cms_TelrorenCMSContent, CMSContent)
UPCAST(telroren_crypto_foundation_cms_TelrorenCMSContent, CMSContent, Asn1Compatible)
BYTES_FIELD(telroren_crypto_foundation_cms_TelrorenCMSContent_Content, CMSContent, content)
EXPORT int telroren_crypto_foundation_cms_TelrorenCMSContent_ContentType_get(void *self) {
  return guard([&] { return obj<CMSContent>(self).contentType; });
}
EXPORT void telroren_crypto_foundation_cms_TelrorenCMSContent_ContentType_set(void *self, int value) {
  guard([&] { obj<CMSContent>(self).contentType = value; });
}

NEW(new_telroren_crypto_foundation_cms_TelrorenCustomParams, CustomParams)
DELETE(telroren_crypto_foundation_cms_TelrorenCustomParams, CustomParams)

NEW(new_telroren_crypto_foundation_cms_TelrorenCMSContentInfo__SWIG_0, CMSContentInfo)
COPY(new_telroren_crypto_foundation_cms_TelrorenCMSContentInfo__SWIG_1, CMSContentInfo)
DELETE(telroren_crypto_foundation_cms_TelrorenCMSContentInfo, CMSContentInfo)
UPCAST(telroren_crypto_foundation_cms_TelrorenCMSContentInfo, CMSContentInfo, Asn1Compatible)
OBJECT_FIELD(telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CmsContent, CMSContentInfo, cmsContent, CMSContent)
OBJECT_FIELD(telroren_crypto_foundation_cms_TelrorenCMSContentInfo_CustomParams, CMSContentInfo, customParams, CustomParams)
EXPORT uint32_t telroren_crypto_foundation_cms_TelrorenCMSContentInfo_DefineSize(void *data) {
  return guard([&] { return uint32_t(sequence_size(in(data))); });
}

NEW(new_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent__SWIG_0, CMSEncryptedContent)
COPY(new_telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent__SWIG_1, CMSEncryptedContent)
DELETE(telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent, CMSEncryptedContent)
UPCAST(telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent, CMSEncryptedContent, Asn1Compatible)
BYTES_FIELD(telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_ContentEncryptionAlgorithm, CMSEncryptedContent, contentEncryptionAlgorithm)
BYTES_FIELD(telroren_crypto_foundation_cms_TelrorenCMSEncryptedContent_EncryptedContent, CMSEncryptedContent, encryptedContent)

NEW(new_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient__SWIG_0, CMSKeyTransRecipient)
COPY(new_telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient__SWIG_1, CMSKeyTransRecipient)
DELETE(telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient, CMSKeyTransRecipient)
UPCAST(telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient, CMSKeyTransRecipient, Asn1Compatible)
BYTES_FIELD(telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_RecipientIdentifier, CMSKeyTransRecipient, recipientIdentifier)
BYTES_FIELD(telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_KeyEncryptionAlgorithm, CMSKeyTransRecipient, keyEncryptionAlgorithm)
BYTES_FIELD(telroren_crypto_foundation_cms_TelrorenCMSKeyTransRecipient_EncryptedKey, CMSKeyTransRecipient, encryptedKey)

NEW(new_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData__SWIG_0, CMSEnvelopedData)
COPY(new_telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData__SWIG_1, CMSEnvelopedData)
DELETE(telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData, CMSEnvelopedData)
UPCAST(telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData, CMSEnvelopedData, Asn1Compatible)
OBJECT_FIELD(telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_KeyTransRecipients, CMSEnvelopedData, keyTransRecipients, KeyTransRecipients)
OBJECT_FIELD(telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_PasswordRecipients, CMSEnvelopedData, passwordRecipients, PasswordRecipients)
OBJECT_FIELD(telroren_crypto_foundation_cms_TelrorenCMSEnvelopedData_EncryptedContent, CMSEnvelopedData, encryptedContent, CMSEncryptedContent)

// ---- PFS values ----

struct PFSPrivateKey {
  Bytes key, password;
};
struct PFSPublicKey {
  Bytes key;
};
struct PFSInitiatorPublicInfo {
  PFSPublicKey identityPublicKey, ephemeralPublicKey;
};
struct PFSResponderPrivateInfo {
  PFSPrivateKey identityPrivateKey, longTermPrivateKey, oneTimePrivateKey;
};
struct PFSResponderPublicInfo {
  PFSPublicKey identityPublicKey, longTermPublicKey, oneTimePublicKey;
};
struct PFSSession {
  Bytes identifier, encryptionSecretKey, decryptionSecretKey, additionalData;
};

#define IS_EMPTY(fn, T, member) \
  EXPORT int fn(void *self) { return guard([&] { return int(obj<T>(self).member.empty()); }); }

EXPORT void *new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_0(void *key, void *password) {
  return guard([&] { return new PFSPrivateKey{in(key), in(password)}; });
}
EXPORT void *new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_1(void *key) {
  return guard([&] { return new PFSPrivateKey{in(key), {}}; });
}
NEW(new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_2, PFSPrivateKey)
COPY(new_telroren_crypto_pfs_TelrorenPFSPrivateKey__SWIG_3, PFSPrivateKey)
DELETE(telroren_crypto_pfs_TelrorenPFSPrivateKey, PFSPrivateKey)
IS_EMPTY(telroren_crypto_pfs_TelrorenPFSPrivateKey_IsEmpty, PFSPrivateKey, key)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSPrivateKey_GetKey, PFSPrivateKey, key)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSPrivateKey_GetPassword, PFSPrivateKey, password)

EXPORT void *new_telroren_crypto_pfs_TelrorenPFSPublicKey__SWIG_0(void *key) {
  return guard([&] { return new PFSPublicKey{in(key)}; });
}
NEW(new_telroren_crypto_pfs_TelrorenPFSPublicKey__SWIG_1, PFSPublicKey)
DELETE(telroren_crypto_pfs_TelrorenPFSPublicKey, PFSPublicKey)
IS_EMPTY(telroren_crypto_pfs_TelrorenPFSPublicKey_IsEmpty, PFSPublicKey, key)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSPublicKey_GetKey, PFSPublicKey, key)

EXPORT void *new_telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo(void *identity, void *ephemeral) {
  return guard([&] {
    return new PFSInitiatorPublicInfo{obj<PFSPublicKey>(identity, "identityPublicKey"),
                                      obj<PFSPublicKey>(ephemeral, "ephemeralPublicKey")};
  });
}
DELETE(telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo, PFSInitiatorPublicInfo)
GETTER(telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo_GetIdentityPublicKey, PFSInitiatorPublicInfo, identityPublicKey)
GETTER(telroren_crypto_pfs_TelrorenPFSInitiatorPublicInfo_GetEphemeralPublicKey, PFSInitiatorPublicInfo, ephemeralPublicKey)

// The responder's private and public info differ only in their key type, Private or Public.
#define RESPONDER_INFO(Kind)                                                                                                         \
  EXPORT void *new_telroren_crypto_pfs_TelrorenPFSResponder##Kind##Info__SWIG_0(void *identity, void *longTerm, void *oneTime) {     \
    return guard([&] {                                                                                                               \
      return new PFSResponder##Kind##Info{obj<PFS##Kind##Key>(identity, "identity" #Kind "Key"),                                     \
                                          obj<PFS##Kind##Key>(longTerm, "longTerm" #Kind "Key"),                                     \
                                          obj<PFS##Kind##Key>(oneTime, "oneTime" #Kind "Key")};                                      \
    });                                                                                                                              \
  }                                                                                                                                  \
  EXPORT void *new_telroren_crypto_pfs_TelrorenPFSResponder##Kind##Info__SWIG_1(void *identity, void *longTerm) {                    \
    return guard([&] {                                                                                                               \
      return new PFSResponder##Kind##Info{obj<PFS##Kind##Key>(identity, "identity" #Kind "Key"),                                     \
                                          obj<PFS##Kind##Key>(longTerm, "longTerm" #Kind "Key"), {}};                                \
    });                                                                                                                              \
  }                                                                                                                                  \
  DELETE(telroren_crypto_pfs_TelrorenPFSResponder##Kind##Info, PFSResponder##Kind##Info)                                             \
  GETTER(telroren_crypto_pfs_TelrorenPFSResponder##Kind##Info_GetIdentity##Kind##Key, PFSResponder##Kind##Info, identity##Kind##Key) \
  GETTER(telroren_crypto_pfs_TelrorenPFSResponder##Kind##Info_GetLongTerm##Kind##Key, PFSResponder##Kind##Info, longTerm##Kind##Key) \
  GETTER(telroren_crypto_pfs_TelrorenPFSResponder##Kind##Info_GetOneTime##Kind##Key, PFSResponder##Kind##Info, oneTime##Kind##Key)
RESPONDER_INFO(Private)
RESPONDER_INFO(Public)

NEW(new_telroren_crypto_pfs_TelrorenPFSSession__SWIG_0, PFSSession)
EXPORT void *new_telroren_crypto_pfs_TelrorenPFSSession__SWIG_1(void *identifier, void *encryptionSecretKey,
                                                                 void *decryptionSecretKey, void *additionalData) {
  return guard([&] {
    return new PFSSession{in(identifier), in(encryptionSecretKey), in(decryptionSecretKey), in(additionalData)};
  });
}
DELETE(telroren_crypto_pfs_TelrorenPFSSession, PFSSession)
IS_EMPTY(telroren_crypto_pfs_TelrorenPFSSession_IsEmpty, PFSSession, identifier)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSSession_GetIdentifier, PFSSession, identifier)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSSession_GetEncryptionSecretKey, PFSSession, encryptionSecretKey)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSSession_GetDecryptionSecretKey, PFSSession, decryptionSecretKey)
BYTES_GET(telroren_crypto_pfs_TelrorenPFSSession_GetAdditionalData, PFSSession, additionalData)

// ---- keys: PEM or DER, private keys plain or PKCS#8 encrypted under a password ----

static Ptr<EVP_PKEY> load_key(const Bytes &key, const Bytes &password, bool isPrivate) {
  static const unsigned char none = 0;
  EVP_PKEY *pkey = nullptr;
  Ptr<OSSL_DECODER_CTX> ctx(OSSL_DECODER_CTX_new_for_pkey(
      &pkey, nullptr, nullptr, nullptr, isPrivate ? EVP_PKEY_KEYPAIR : EVP_PKEY_PUBLIC_KEY, nullptr, nullptr));
  const unsigned char *data = key.data();
  size_t len = key.size();
  // An empty password is still set, so that an encrypted key without one fails instead of prompting.
  if (!ctx || !OSSL_DECODER_CTX_set_passphrase(ctx.get(), password.empty() ? &none : password.data(), password.size()) ||
      !OSSL_DECODER_from_data(ctx.get(), &data, &len) || !pkey) {
    EVP_PKEY_free(pkey);
    throw Error(isPrivate ? "cannot read the private key, or its password is wrong" : "cannot read the public key");
  }
  return Ptr<EVP_PKEY>(pkey);
}

// ---- signers ----

static const EVP_MD *hash_md(int algorithm) {
  switch (algorithm) {
    case 0: return EVP_md5();
    case 1: return EVP_sha1();
    case 2: return EVP_sha224();
    case 3: return EVP_sha256();
    case 4: return EVP_sha384();
    case 5: return EVP_sha512();
  }
  throw Error("unknown hash algorithm");
}
static const int default_hash = 3;  // SHA-256

static Bytes sign_digest(const EVP_MD *md, const Bytes &digest, const Bytes &privateKey, const Bytes &password) {
  Ptr<EVP_PKEY> key = load_key(privateKey, password, true);
  Ptr<EVP_PKEY_CTX> ctx(EVP_PKEY_CTX_new(key.get(), nullptr));
  size_t len = 0;
  check(ctx && EVP_PKEY_sign_init(ctx.get()) > 0 && EVP_PKEY_CTX_set_signature_md(ctx.get(), md) > 0 &&
            EVP_PKEY_sign(ctx.get(), nullptr, &len, digest.data(), digest.size()) > 0,
        "cannot sign with this key");
  Bytes signature(len);
  check(EVP_PKEY_sign(ctx.get(), signature.data(), &len, digest.data(), digest.size()) > 0, "signing failed");
  signature.resize(len);
  return signature;
}

static bool verify_digest(const EVP_MD *md, const Bytes &digest, const Bytes &signature, const Bytes &publicKey) {
  Ptr<EVP_PKEY> key = load_key(publicKey, {}, false);
  Ptr<EVP_PKEY_CTX> ctx(EVP_PKEY_CTX_new(key.get(), nullptr));
  check(ctx && EVP_PKEY_verify_init(ctx.get()) > 0 && EVP_PKEY_CTX_set_signature_md(ctx.get(), md) > 0,
        "cannot verify with this key");
  bool ok = EVP_PKEY_verify(ctx.get(), signature.data(), signature.size(), digest.data(), digest.size()) == 1;
  ERR_clear_error();
  return ok;
}

struct SignerBase {
  const EVP_MD *md;
  explicit SignerBase(int algorithm) : md(hash_md(algorithm)) {}
  virtual ~SignerBase() = default;
  Bytes digest(const Bytes &data) const {
    Bytes d(EVP_MAX_MD_SIZE);
    unsigned int len = 0;
    check(EVP_Digest(data.data(), data.size(), d.data(), &len, md, nullptr), "hashing failed");
    d.resize(len);
    return d;
  }
};

struct Signer : SignerBase {
  using SignerBase::SignerBase;
};

struct SeqSigner : SignerBase {
  enum { Idle, Signing, Verifying } state = Idle;
  Ptr<EVP_MD_CTX> ctx;
  Bytes signature;
  using SignerBase::SignerBase;

  void start(decltype(state) to) {
    ctx.reset(EVP_MD_CTX_new());
    check(ctx && EVP_DigestInit_ex(ctx.get(), md, nullptr), "hashing failed");
    state = to;
  }
  void update(const Bytes &data) {
    if (state == Idle) throw Error("signing or verifying was not started");
    check(EVP_DigestUpdate(ctx.get(), data.data(), data.size()), "hashing failed");
  }
  Bytes finish(decltype(state) expected) {
    if (state != expected) throw Error(expected == Signing ? "signing was not started" : "verifying was not started");
    Bytes d(EVP_MAX_MD_SIZE);
    unsigned int len = 0;
    state = Idle;
    check(EVP_DigestFinal_ex(ctx.get(), d.data(), &len), "hashing failed");
    d.resize(len);
    return d;
  }
};

DELETE(telroren_crypto_TelrorenSignerBase, SignerBase)
EXPORT void *new_telroren_crypto_TelrorenSigner__SWIG_0(int algorithm) {
  return guard([&] { return new Signer(algorithm); });
}
EXPORT void *new_telroren_crypto_TelrorenSigner__SWIG_1() {
  return guard([&] { return new Signer(default_hash); });
}
DELETE(telroren_crypto_TelrorenSigner, Signer)
UPCAST(telroren_crypto_TelrorenSigner, Signer, SignerBase)
EXPORT void *telroren_crypto_TelrorenSigner_Sign__SWIG_0(void *self, void *data, void *privateKey, void *password) {
  return guard([&] {
    Signer &s = obj<Signer>(self);
    return out(sign_digest(s.md, s.digest(in(data)), in(privateKey), in(password)));
  });
}
EXPORT void *telroren_crypto_TelrorenSigner_Sign__SWIG_1(void *self, void *data, void *privateKey) {
  return guard([&] {
    Signer &s = obj<Signer>(self);
    return out(sign_digest(s.md, s.digest(in(data)), in(privateKey), {}));
  });
}
EXPORT int telroren_crypto_TelrorenSigner_Verify(void *self, void *data, void *signature, void *publicKey) {
  return guard([&] {
    Signer &s = obj<Signer>(self);
    return int(verify_digest(s.md, s.digest(in(data)), in(signature), in(publicKey)));
  });
}

EXPORT void *new_telroren_crypto_TelrorenSeqSigner__SWIG_0(int algorithm) {
  return guard([&] { return new SeqSigner(algorithm); });
}
EXPORT void *new_telroren_crypto_TelrorenSeqSigner__SWIG_1() {
  return guard([&] { return new SeqSigner(default_hash); });
}
DELETE(telroren_crypto_TelrorenSeqSigner, SeqSigner)
UPCAST(telroren_crypto_TelrorenSeqSigner, SeqSigner, SignerBase)
EXPORT void telroren_crypto_TelrorenSeqSigner_StartSigning(void *self) {
  guard([&] { obj<SeqSigner>(self).start(SeqSigner::Signing); });
}
EXPORT void telroren_crypto_TelrorenSeqSigner_StartVerifying(void *self, void *signature) {
  guard([&] {
    SeqSigner &s = obj<SeqSigner>(self);
    s.signature = in(signature);
    s.start(SeqSigner::Verifying);
  });
}
EXPORT void telroren_crypto_TelrorenSeqSigner_Update(void *self, void *data) {
  guard([&] { obj<SeqSigner>(self).update(in(data)); });
}
EXPORT void *telroren_crypto_TelrorenSeqSigner_Sign__SWIG_0(void *self, void *privateKey, void *password) {
  return guard([&] {
    SeqSigner &s = obj<SeqSigner>(self);
    return out(sign_digest(s.md, s.finish(SeqSigner::Signing), in(privateKey), in(password)));
  });
}
EXPORT void *telroren_crypto_TelrorenSeqSigner_Sign__SWIG_1(void *self, void *privateKey) {
  return guard([&] {
    SeqSigner &s = obj<SeqSigner>(self);
    return out(sign_digest(s.md, s.finish(SeqSigner::Signing), in(privateKey), {}));
  });
}
EXPORT int telroren_crypto_TelrorenSeqSigner_Verify(void *self, void *publicKey) {
  return guard([&] {
    SeqSigner &s = obj<SeqSigner>(self);
    return int(verify_digest(s.md, s.finish(SeqSigner::Verifying), s.signature, in(publicKey)));
  });
}

// ---- streaming cipher ----
// Content info: SEQUENCE { SEQUENCE OF recipient, SEQUENCE { OID aes-256-gcm, OCTET STRING iv } }
// with, for each recipient, SEQUENCE { INTEGER 0, OCTET STRING id, OCTET STRING ephemeral public
// key (empty for RSA-OAEP), OCTET STRING wrapped key } or SEQUENCE { INTEGER 1, OCTET STRING salt,
// INTEGER iterations, OCTET STRING wrapped key }. The content is AES-256-GCM with the content info
// as additional data; the stream is the content info, the ciphertext, then the tag.

static const Bytes aes256_gcm_oid = {0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x01, 0x2e};
static const size_t tag_size = 16, iv_size = 12, pbkdf2_iterations = 10000;

static Ptr<EVP_CIPHER_CTX> gcm_start(bool encrypt, const Bytes &key, const Bytes &iv, const Bytes &aad) {
  Ptr<EVP_CIPHER_CTX> ctx(EVP_CIPHER_CTX_new());
  int len = 0;
  check(ctx && key.size() == 32 && iv.size() == iv_size &&
            EVP_CipherInit_ex(ctx.get(), EVP_aes_256_gcm(), nullptr, key.data(), iv.data(), encrypt) &&
            (aad.empty() || EVP_CipherUpdate(ctx.get(), nullptr, &len, aad.data(), int(aad.size()))),
        "cannot start the cipher");
  return ctx;
}

static Bytes gcm_update(EVP_CIPHER_CTX *ctx, const unsigned char *p, size_t n) {
  Bytes r(n);
  int len = 0;
  check(n == 0 || EVP_CipherUpdate(ctx, r.data(), &len, p, int(n)), "cipher update failed");
  r.resize(len);
  return r;
}

// Encrypting: returns the tag. Decrypting: checks the given tag.
static Bytes gcm_finish(EVP_CIPHER_CTX *ctx, bool encrypt, Bytes tag = Bytes(tag_size)) {
  unsigned char rest[16];
  int len = 0;
  if (!encrypt) check(EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_SET_TAG, int(tag_size), tag.data()), "bad tag");
  if (!EVP_CipherFinal_ex(ctx, rest, &len)) throw Error("the encrypted data was changed, or the key is wrong");
  if (encrypt) check(EVP_CIPHER_CTX_ctrl(ctx, EVP_CTRL_GCM_GET_TAG, int(tag_size), tag.data()), "no tag");
  return tag;
}

// Wraps a content key as iv, ciphertext and tag under a key-encryption key.
static Bytes seal(const Bytes &kek, const Bytes &plain) {
  Bytes iv = random_bytes(iv_size);
  Ptr<EVP_CIPHER_CTX> ctx = gcm_start(true, kek, iv, {});
  Bytes body = gcm_update(ctx.get(), plain.data(), plain.size());
  return cat({iv, body, gcm_finish(ctx.get(), true)});
}

static Bytes unseal(const Bytes &kek, const Bytes &sealed) {
  if (sealed.size() < iv_size + tag_size) throw Error("malformed wrapped key");
  Ptr<EVP_CIPHER_CTX> ctx = gcm_start(false, kek, Bytes(sealed.begin(), sealed.begin() + iv_size), {});
  Bytes plain = gcm_update(ctx.get(), sealed.data() + iv_size, sealed.size() - iv_size - tag_size);
  gcm_finish(ctx.get(), false, Bytes(sealed.end() - tag_size, sealed.end()));
  return plain;
}

// ECDH between a private key and a peer's public key, hashed into a key-encryption key.
static Bytes agree(EVP_PKEY *key, EVP_PKEY *peer) {
  Ptr<EVP_PKEY_CTX> ctx(EVP_PKEY_CTX_new(key, nullptr));
  size_t len = 0;
  check(ctx && EVP_PKEY_derive_init(ctx.get()) > 0 && EVP_PKEY_derive_set_peer(ctx.get(), peer) > 0 &&
            EVP_PKEY_derive(ctx.get(), nullptr, &len) > 0,
        "key agreement failed");
  Bytes secret(len), kek(32);
  check(EVP_PKEY_derive(ctx.get(), secret.data(), &len) > 0, "key agreement failed");
  check(EVP_Digest(secret.data(), len, kek.data(), nullptr, EVP_sha256(), nullptr), "hashing failed");
  return kek;
}

static Bytes pbkdf2(const Bytes &password, const Bytes &salt, uint32_t iterations) {
  Bytes kek(32);
  check(PKCS5_PBKDF2_HMAC(reinterpret_cast<const char *>(password.data()), int(password.size()), salt.data(),
                          int(salt.size()), int(iterations), EVP_sha256(), int(kek.size()), kek.data()),
        "key derivation failed");
  return kek;
}

// RSA-OAEP encryption or decryption of a content key.
static Bytes rsa_oaep(bool encrypt, EVP_PKEY *key, const Bytes &in) {
  Ptr<EVP_PKEY_CTX> ctx(EVP_PKEY_CTX_new(key, nullptr));
  size_t len = 0;
  auto run = encrypt ? EVP_PKEY_encrypt : EVP_PKEY_decrypt;
  check(ctx && (encrypt ? EVP_PKEY_encrypt_init(ctx.get()) : EVP_PKEY_decrypt_init(ctx.get())) > 0 &&
            EVP_PKEY_CTX_set_rsa_padding(ctx.get(), RSA_PKCS1_OAEP_PADDING) > 0 &&
            run(ctx.get(), nullptr, &len, in.data(), in.size()) > 0,
        "RSA-OAEP failed");
  Bytes r(len);
  if (run(ctx.get(), r.data(), &len, in.data(), in.size()) <= 0) throw Error("the private key is wrong");
  r.resize(len);
  return r;
}

struct KeyRecipient {
  Bytes id;
  std::shared_ptr<EVP_PKEY> publicKey;
};

struct CipherBase {
  std::vector<KeyRecipient> keyRecipients;
  std::vector<Bytes> passwordRecipients;
  virtual ~CipherBase() = default;
};

struct SeqCipher : CipherBase {
  enum { Idle, Encrypting, Decrypting } state = Idle;
  Ptr<EVP_CIPHER_CTX> ctx;
  // Decryption: whose credentials open the content key, and the bytes held back (the content info
  // until it is whole, then the last bytes, which may be the tag).
  Bytes recipientId, password, held;
  Ptr<EVP_PKEY> privateKey;

  void reset(decltype(state) to) {
    state = to;
    ctx.reset();
    held.clear();
  }

  Bytes startEncryption() {
    if (keyRecipients.empty() && passwordRecipients.empty()) throw Error("no recipients were added");
    Bytes key = random_bytes(32), iv = random_bytes(iv_size), recipients;
    for (const KeyRecipient &r : keyRecipients) {
      Bytes ephemeral, wrapped;
      if (EVP_PKEY_is_a(r.publicKey.get(), "RSA")) {
        wrapped = rsa_oaep(true, r.publicKey.get(), key);
      } else {
        EVP_PKEY *eph = nullptr;
        Ptr<EVP_PKEY_CTX> gen(EVP_PKEY_CTX_new(r.publicKey.get(), nullptr));
        check(gen && EVP_PKEY_keygen_init(gen.get()) > 0 && EVP_PKEY_keygen(gen.get(), &eph) > 0,
              "cannot make an ephemeral key on the recipient's curve");
        Ptr<EVP_PKEY> ephemeralKey(eph);
        unsigned char *encoded = nullptr;
        int len = i2d_PUBKEY(eph, &encoded);
        check(len > 0, "cannot encode the ephemeral key");
        ephemeral.assign(encoded, encoded + len);
        OPENSSL_free(encoded);
        wrapped = seal(agree(eph, r.publicKey.get()), key);
      }
      recipients = cat({recipients, der(0x30, cat({der_uint(0), der(0x04, r.id), der(0x04, ephemeral), der(0x04, wrapped)}))});
    }
    for (const Bytes &pwd : passwordRecipients) {
      Bytes salt = random_bytes(16);
      Bytes wrapped = seal(pbkdf2(pwd, salt, pbkdf2_iterations), key);
      recipients = cat({recipients, der(0x30, cat({der_uint(1), der(0x04, salt), der_uint(pbkdf2_iterations), der(0x04, wrapped)}))});
    }
    Bytes info = der(0x30, cat({der(0x30, recipients), der(0x30, cat({aes256_gcm_oid, der(0x04, iv)}))}));
    reset(Encrypting);
    ctx = gcm_start(true, key, iv, info);
    return info;
  }

  void startDecryption(Bytes id, Ptr<EVP_PKEY> key, Bytes pwd) {
    reset(Decrypting);
    recipientId = std::move(id);
    privateKey = std::move(key);
    password = std::move(pwd);
  }

  Bytes unwrapForKey(const Bytes &ephemeral, const Bytes &wrapped) {
    if (ephemeral.empty()) return rsa_oaep(false, privateKey.get(), wrapped);
    const unsigned char *p = ephemeral.data();
    Ptr<EVP_PKEY> peer(d2i_PUBKEY(nullptr, &p, long(ephemeral.size())));
    check(peer != nullptr, "malformed content info");
    try {
      return unseal(agree(privateKey.get(), peer.get()), wrapped);
    } catch (const Error &) {
      throw Error("the private key is wrong");
    }
  }

  // Finds this recipient in the content info, unwraps the content key and starts decrypting.
  void openContentInfo(const Bytes &info) {
    DerReader top(info), body(top.take(0x30)), recipients(body.take(0x30)), params(body.take(0x30));
    Bytes oid = der(0x06, params.take(0x06)), iv = params.take(0x04), key;
    check(oid == aes256_gcm_oid, "unsupported content cipher");
    while (key.empty() && !recipients.done()) {
      DerReader r(recipients.take(0x30));
      uint32_t kind = r.integer();
      Bytes first = r.take(0x04);
      if (kind == 0 && privateKey && first == recipientId) {
        Bytes ephemeral = r.take(0x04);
        key = unwrapForKey(ephemeral, r.take(0x04));
      } else if (kind == 1 && !privateKey) {
        uint32_t iterations = r.integer();
        try {
          key = unseal(pbkdf2(password, first, iterations), r.take(0x04));
        } catch (const Error &) {
        }
      }
    }
    if (key.empty()) throw Error(privateKey ? "no recipient with this id" : "the password is wrong");
    ctx = gcm_start(false, key, iv, info);
  }

  Bytes process(const Bytes &data) {
    if (state == Encrypting) return gcm_update(ctx.get(), data.data(), data.size());
    if (state != Decrypting) throw Error("encryption or decryption was not started");
    held.insert(held.end(), data.begin(), data.end());
    if (!ctx) {
      if (!held.empty() && held[0] != 0x30) throw Error("the data does not start with a content info");
      size_t size = sequence_size(held);
      if (!size || held.size() < size) return {};
      openContentInfo(Bytes(held.begin(), held.begin() + size));
      held.erase(held.begin(), held.begin() + size);
    }
    if (held.size() <= tag_size) return {};
    Bytes r = gcm_update(ctx.get(), held.data(), held.size() - tag_size);
    held.erase(held.begin(), held.end() - tag_size);
    return r;
  }

  Bytes finish() {
    if (state == Idle) throw Error("encryption or decryption was not started");
    bool encrypting = state == Encrypting;
    state = Idle;
    if (encrypting) return gcm_finish(ctx.get(), true);
    if (!ctx || held.size() != tag_size) throw Error("the encrypted data is incomplete");
    gcm_finish(ctx.get(), false, held);
    return {};
  }
};

DELETE(telroren_crypto_TelrorenCipherBase, CipherBase)
EXPORT void telroren_crypto_TelrorenCipherBase_AddKeyRecipient(void *self, void *recipientId, void *publicKey) {
  guard([&] {
    CipherBase &c = obj<CipherBase>(self);
    c.keyRecipients.push_back({in(recipientId), std::shared_ptr<EVP_PKEY>(load_key(in(publicKey), {}, false).release(), EVP_PKEY_free)});
  });
}
EXPORT void telroren_crypto_TelrorenCipherBase_AddPasswordRecipient(void *self, void *pwd) {
  guard([&] { obj<CipherBase>(self).passwordRecipients.push_back(in(pwd)); });
}

NEW(new_telroren_crypto_TelrorenSeqCipher, SeqCipher)
DELETE(telroren_crypto_TelrorenSeqCipher, SeqCipher)
UPCAST(telroren_crypto_TelrorenSeqCipher, SeqCipher, CipherBase)
EXPORT void *telroren_crypto_TelrorenSeqCipher_StartEncryption(void *self) {
  return guard([&] { return out(obj<SeqCipher>(self).startEncryption()); });
}
EXPORT void telroren_crypto_TelrorenSeqCipher_StartDecryptionWithKey__SWIG_0(void *self, void *recipientId, void *privateKey, void *password) {
  guard([&] { obj<SeqCipher>(self).startDecryption(in(recipientId), load_key(in(privateKey), in(password), true), {}); });
}
EXPORT void telroren_crypto_TelrorenSeqCipher_StartDecryptionWithKey__SWIG_1(void *self, void *recipientId, void *privateKey) {
  guard([&] { obj<SeqCipher>(self).startDecryption(in(recipientId), load_key(in(privateKey), {}, true), {}); });
}
EXPORT void telroren_crypto_TelrorenSeqCipher_StartDecryptionWithPassword(void *self, void *pwd) {
  guard([&] { obj<SeqCipher>(self).startDecryption({}, nullptr, in(pwd)); });
}
EXPORT void *telroren_crypto_TelrorenSeqCipher_Process(void *self, void *data) {
  return guard([&] { return out(obj<SeqCipher>(self).process(in(data))); });
}
EXPORT void *telroren_crypto_TelrorenSeqCipher_Finish(void *self) {
  return guard([&] { return out(obj<SeqCipher>(self).finish()); });
}

// ---- Pythia, in the P-256 group: points travel compressed (33 bytes), scalars as 32 bytes ----

static const EC_GROUP *group() {
  static const EC_GROUP *g = EC_GROUP_new_by_curve_name(NID_X9_62_prime256v1);
  return g;
}
static const BIGNUM *order() { return EC_GROUP_get0_order(group()); }

static Ptr<BIGNUM> bn() {
  Ptr<BIGNUM> r(BN_new());
  check(r != nullptr, "out of memory");
  return r;
}

// A scalar in [1, n).
static Ptr<BIGNUM> scalar(const Bytes &b, const char *what) {
  Ptr<BIGNUM> s(BN_bin2bn(b.data(), int(b.size()), nullptr));
  if (!s || BN_is_zero(s.get()) || BN_cmp(s.get(), order()) >= 0) throw Error(std::string(what) + " is not a valid scalar");
  return s;
}
static Bytes scalar_bytes(const BIGNUM *s) {
  Bytes b(32);
  check(BN_bn2binpad(s, b.data(), 32) == 32, "scalar encoding failed");
  return b;
}

static Ptr<EC_POINT> point(const Bytes &b, const char *what) {
  Ptr<EC_POINT> p(EC_POINT_new(group()));
  if (!p || !EC_POINT_oct2point(group(), p.get(), b.data(), b.size(), nullptr) || EC_POINT_is_at_infinity(group(), p.get()))
    throw Error(std::string(what) + " is not a group element");
  return p;
}
static Bytes point_bytes(const EC_POINT *p) {
  Bytes b(33);
  check(EC_POINT_point2oct(group(), p, POINT_CONVERSION_COMPRESSED, b.data(), b.size(), nullptr) == 33, "point encoding failed");
  return b;
}

// base^k, or g^k where base is null.
static Ptr<EC_POINT> mul(const EC_POINT *base, const BIGNUM *k) {
  Ptr<EC_POINT> r(EC_POINT_new(group()));
  check(r && EC_POINT_mul(group(), r.get(), base ? nullptr : k, base, base ? k : nullptr, nullptr), "point multiplication failed");
  return r;
}

static Ptr<BIGNUM> mod_mul(const BIGNUM *a, const BIGNUM *b) {
  Ptr<BIGNUM> r = bn();
  Ptr<BN_CTX> ctx(BN_CTX_new());
  check(ctx && BN_mod_mul(r.get(), a, b, order(), ctx.get()), "scalar multiplication failed");
  return r;
}
static Ptr<BIGNUM> mod_inverse(const BIGNUM *a) {
  Ptr<BN_CTX> ctx(BN_CTX_new());
  Ptr<BIGNUM> r(ctx ? BN_mod_inverse(nullptr, a, order(), ctx.get()) : nullptr);
  check(r != nullptr, "scalar inversion failed");
  return r;
}
static Ptr<BIGNUM> random_scalar() {
  Ptr<BIGNUM> r = bn();
  do check(BN_priv_rand_range(r.get(), order()), "random generation failed");
  while (BN_is_zero(r.get()));
  return r;
}

// SHA-256 over length-prefixed parts, reduced mod n.
static Ptr<BIGNUM> hash_scalar(std::initializer_list<Bytes> parts) {
  Bytes input, d(32);
  for (const Bytes &p : parts) input = cat({input, der_uint(uint32_t(p.size())), p});
  check(EVP_Digest(input.data(), input.size(), d.data(), nullptr, EVP_sha256(), nullptr), "hashing failed");
  Ptr<BIGNUM> r(BN_bin2bn(d.data(), 32, nullptr));
  Ptr<BN_CTX> ctx(BN_CTX_new());
  check(r && ctx && BN_nnmod(r.get(), r.get(), order(), ctx.get()), "hashing failed");
  return r;
}
static Ptr<BIGNUM> tweak_scalar(const Bytes &tweak) { return hash_scalar({{'t', 'w', 'e', 'a', 'k'}, tweak}); }

// Try-and-increment: the first counter whose hash is the x of a point on the curve.
static Ptr<EC_POINT> hash_to_point(const Bytes &password) {
  Ptr<EC_POINT> p(EC_POINT_new(group()));
  check(p != nullptr, "out of memory");
  for (uint32_t counter = 0;; counter++) {
    Bytes x(33, 0x02);
    Bytes input = cat({der_uint(counter), password});
    check(EVP_Digest(input.data(), input.size(), x.data() + 1, nullptr, EVP_sha256(), nullptr), "hashing failed");
    if (EC_POINT_oct2point(group(), p.get(), x.data(), x.size(), nullptr)) return p;
    ERR_clear_error();
  }
}

struct PythiaBlindResult {
  Bytes blindedPassword, blindingSecret;
};
struct PythiaTransformResult {
  Bytes transformedPassword, transformedTweak;
};
struct PythiaProveResult {
  Bytes proofValueC, proofValueU;
};
struct PythiaTransformationKeyPair {
  Bytes privateKey, publicKey;
};
struct PythiaContext {};
struct Pythia {};

static PythiaBlindResult pythia_blind(const Bytes &password) {
  Ptr<BIGNUM> r = random_scalar();
  return {point_bytes(mul(hash_to_point(password).get(), r.get()).get()), scalar_bytes(mod_inverse(r.get()).get())};
}

static PythiaTransformResult pythia_transform(const Bytes &blinded, const Bytes &tweak, const Bytes &privateKey) {
  Ptr<EC_POINT> b = point(blinded, "blinded password");
  Ptr<BIGNUM> k = scalar(privateKey, "transformation private key"), t = tweak_scalar(tweak);
  return {point_bytes(mul(b.get(), mod_mul(k.get(), t.get()).get()).get()), scalar_bytes(t.get())};
}

static Bytes pythia_deblind(const Bytes &transformed, const Bytes &secret) {
  return point_bytes(mul(point(transformed, "transformed password").get(), scalar(secret, "blinding secret").get()).get());
}

static PythiaTransformationKeyPair pythia_key_pair(const Bytes &keyId, const Bytes &secret, const Bytes &scopeSecret) {
  Ptr<BIGNUM> k = hash_scalar({{'k', 'e', 'y'}, keyId, secret, scopeSecret});
  return {scalar_bytes(k.get()), point_bytes(mul(nullptr, k.get()).get())};
}

// The Chaum-Pedersen challenge for log_g(pk) = log_base(transformed).
static Ptr<BIGNUM> challenge(const EC_POINT *pk, const EC_POINT *base, const EC_POINT *transformed, const EC_POINT *a1, const EC_POINT *a2) {
  return hash_scalar({point_bytes(pk), point_bytes(base), point_bytes(transformed), point_bytes(a1), point_bytes(a2)});
}

static PythiaProveResult pythia_prove(const Bytes &transformed, const Bytes &blinded, const Bytes &transformedTweak,
                                      const PythiaTransformationKeyPair &keyPair) {
  Ptr<EC_POINT> y = point(transformed, "transformed password"), pk = point(keyPair.publicKey, "transformation public key");
  Ptr<EC_POINT> base = mul(point(blinded, "blinded password").get(), scalar(transformedTweak, "transformed tweak").get());
  Ptr<BIGNUM> k = scalar(keyPair.privateKey, "transformation private key"), v = random_scalar(), u = bn();
  Ptr<BIGNUM> c = challenge(pk.get(), base.get(), y.get(), mul(nullptr, v.get()).get(), mul(base.get(), v.get()).get());
  Ptr<BN_CTX> ctx(BN_CTX_new());
  check(ctx && BN_mod_sub(u.get(), v.get(), mod_mul(c.get(), k.get()).get(), order(), ctx.get()), "proof failed");
  return {scalar_bytes(c.get()), scalar_bytes(u.get())};
}

static bool pythia_verify(const Bytes &transformed, const Bytes &blinded, const Bytes &tweak, const Bytes &publicKey,
                          const Bytes &proofC, const Bytes &proofU) {
  Ptr<EC_POINT> y = point(transformed, "transformed password"), pk = point(publicKey, "transformation public key");
  Ptr<EC_POINT> base = mul(point(blinded, "blinded password").get(), tweak_scalar(tweak).get());
  Ptr<BIGNUM> c(BN_bin2bn(proofC.data(), int(proofC.size()), nullptr)), u(BN_bin2bn(proofU.data(), int(proofU.size()), nullptr));
  check(c && u, "out of memory");
  if (BN_cmp(c.get(), order()) >= 0 || BN_cmp(u.get(), order()) >= 0) return false;
  // a1 = g^u * pk^c, a2 = base^u * transformed^c
  Ptr<EC_POINT> a1(EC_POINT_new(group())), a2(EC_POINT_new(group()));
  check(a1 && a2 && EC_POINT_mul(group(), a1.get(), u.get(), pk.get(), c.get(), nullptr) &&
            EC_POINT_add(group(), a2.get(), mul(base.get(), u.get()).get(), mul(y.get(), c.get()).get(), nullptr),
        "point multiplication failed");
  return BN_cmp(challenge(pk.get(), base.get(), y.get(), a1.get(), a2.get()).get(), c.get()) == 0;
}

static Bytes pythia_update_token(const Bytes &previousKey, const Bytes &newKey) {
  Ptr<BIGNUM> previous = scalar(previousKey, "previous transformation private key");
  return scalar_bytes(mod_mul(scalar(newKey, "new transformation private key").get(), mod_inverse(previous.get()).get()).get());
}

static Bytes pythia_update_deblinded(const Bytes &deblinded, const Bytes &token) {
  return point_bytes(mul(point(deblinded, "deblinded password").get(), scalar(token, "password update token").get()).get());
}

#define PAIR(name, T)                                                                           \
  EXPORT void *new_telroren_crypto_pythia_##name##__SWIG_0(void *a, void *b) {                  \
    return guard([&] { return new T{in(a), in(b)}; });                                          \
  }                                                                                             \
  COPY(new_telroren_crypto_pythia_##name##__SWIG_1, T)                                          \
  DELETE(telroren_crypto_pythia_##name, T)

PAIR(TelrorenPythiaBlindResult, PythiaBlindResult)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaBlindResult_BlindedPassword, PythiaBlindResult, blindedPassword)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaBlindResult_BlindingSecret, PythiaBlindResult, blindingSecret)
PAIR(TelrorenPythiaTransformResult, PythiaTransformResult)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaTransformResult_TransformedPassword, PythiaTransformResult, transformedPassword)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaTransformResult_TransformedTweak, PythiaTransformResult, transformedTweak)
PAIR(TelrorenPythiaProveResult, PythiaProveResult)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaProveResult_ProofValueC, PythiaProveResult, proofValueC)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaProveResult_ProofValueU, PythiaProveResult, proofValueU)
PAIR(TelrorenPythiaTransformationKeyPair, PythiaTransformationKeyPair)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair_PrivateKey, PythiaTransformationKeyPair, privateKey)
BYTES_GET(telroren_crypto_pythia_TelrorenPythiaTransformationKeyPair_PublicKey, PythiaTransformationKeyPair, publicKey)

NEW(new_telroren_crypto_pythia_TelrorenPythiaContext__SWIG_0, PythiaContext)
COPY(new_telroren_crypto_pythia_TelrorenPythiaContext__SWIG_1, PythiaContext)
DELETE(telroren_crypto_pythia_TelrorenPythiaContext, PythiaContext)

NEW(new_telroren_crypto_pythia_TelrorenPythia__SWIG_0, Pythia)
COPY(new_telroren_crypto_pythia_TelrorenPythia__SWIG_1, Pythia)
DELETE(telroren_crypto_pythia_TelrorenPythia, Pythia)

// The Pythia object keeps no state; it only has to be there.
#define PYTHIA_CALL(name, params, body)                                              \
  EXPORT void *telroren_crypto_pythia_TelrorenPythia_##name params {                 \
    return guard([&]() -> void * {                                                   \
      obj<Pythia>(self);                                                             \
      return body;                                                                   \
    });                                                                              \
  }
PYTHIA_CALL(Blind, (void *self, void *password), new PythiaBlindResult(pythia_blind(in(password))))
PYTHIA_CALL(Deblind, (void *self, void *transformed, void *secret), out(pythia_deblind(in(transformed), in(secret))))
PYTHIA_CALL(ComputeTransformationKeyPair, (void *self, void *keyId, void *secret, void *scopeSecret),
            new PythiaTransformationKeyPair(pythia_key_pair(in(keyId), in(secret), in(scopeSecret))))
PYTHIA_CALL(Transform, (void *self, void *blinded, void *tweak, void *privateKey),
            new PythiaTransformResult(pythia_transform(in(blinded), in(tweak), in(privateKey))))
PYTHIA_CALL(Prove, (void *self, void *transformed, void *blinded, void *transformedTweak, void *keyPair),
            new PythiaProveResult(pythia_prove(in(transformed), in(blinded), in(transformedTweak),
                                               obj<PythiaTransformationKeyPair>(keyPair, "transformationKeyPair"))))
PYTHIA_CALL(GetPasswordUpdateToken, (void *self, void *previousKey, void *newKey),
            out(pythia_update_token(in(previousKey), in(newKey))))
PYTHIA_CALL(UpdateDeblindedWithToken, (void *self, void *deblinded, void *token),
            out(pythia_update_deblinded(in(deblinded), in(token))))
EXPORT int telroren_crypto_pythia_TelrorenPythia_Verify(void *self, void *transformed, void *blinded, void *tweak,
                                                         void *publicKey, void *proofC, void *proofU) {
  return guard([&] {
    obj<Pythia>(self);
    return int(pythia_verify(in(transformed), in(blinded), in(tweak), in(publicKey), in(proofC), in(proofU)));
  });
}

// ---- low-level Pythia on caller-allocated buffers: 0 on success, -1 on failure ----

struct pythia_buf_t {
  uint8_t *p;
  size_t allocated;
  size_t len;
};

static Bytes buf(const pythia_buf_t *b) {
  if (!b || (!b->p && b->len)) throw Error("null buffer");
  return Bytes(b->p, b->p + b->len);
}
static void put(pythia_buf_t *b, const Bytes &value) {
  if (!b || !b->p || b->allocated < value.size()) throw Error("output buffer too small");
  memcpy(b->p, value.data(), value.size());
  b->len = value.size();
}
template <class F> static int status(F f) {
  try {
    f();
    return 0;
  } catch (const std::exception &) {
    ERR_clear_error();
    return -1;
  }
}

EXPORT int TelrorenPythiaBlind(pythia_buf_t *password, pythia_buf_t *blinded, pythia_buf_t *secret) {
  return status([&] {
    PythiaBlindResult r = pythia_blind(buf(password));
    put(blinded, r.blindedPassword);
    put(secret, r.blindingSecret);
  });
}
EXPORT int TelrorenPythiaDeblind(pythia_buf_t *transformed, pythia_buf_t *secret, pythia_buf_t *deblinded) {
  return status([&] { put(deblinded, pythia_deblind(buf(transformed), buf(secret))); });
}
EXPORT int TelrorenPythiaComputeTransformationKeyPair(pythia_buf_t *keyId, pythia_buf_t *secret, pythia_buf_t *scopeSecret,
                                                      pythia_buf_t *privateKey, pythia_buf_t *publicKey) {
  return status([&] {
    PythiaTransformationKeyPair r = pythia_key_pair(buf(keyId), buf(secret), buf(scopeSecret));
    put(privateKey, r.privateKey);
    put(publicKey, r.publicKey);
  });
}
EXPORT int TelrorenPythiaTransform(pythia_buf_t *blinded, pythia_buf_t *tweak, pythia_buf_t *privateKey,
                                   pythia_buf_t *transformed, pythia_buf_t *transformedTweak) {
  return status([&] {
    PythiaTransformResult r = pythia_transform(buf(blinded), buf(tweak), buf(privateKey));
    put(transformed, r.transformedPassword);
    put(transformedTweak, r.transformedTweak);
  });
}
EXPORT int TelrorenPythiaProve(pythia_buf_t *transformed, pythia_buf_t *blinded, pythia_buf_t *transformedTweak,
                               pythia_buf_t *privateKey, pythia_buf_t *publicKey, pythia_buf_t *proofC, pythia_buf_t *proofU) {
  return status([&] {
    PythiaProveResult r = pythia_prove(buf(transformed), buf(blinded), buf(transformedTweak), {buf(privateKey), buf(publicKey)});
    put(proofC, r.proofValueC);
    put(proofU, r.proofValueU);
  });
}
EXPORT int TelrorenPythiaVerify(pythia_buf_t *transformed, pythia_buf_t *blinded, pythia_buf_t *tweak, pythia_buf_t *publicKey,
                                pythia_buf_t *proofC, pythia_buf_t *proofU, int *verified) {
  return status([&] {
    if (!verified) throw Error("null verified");
    *verified = pythia_verify(buf(transformed), buf(blinded), buf(tweak), buf(publicKey), buf(proofC), buf(proofU));
  });
}
EXPORT int TelrorenPythiaGetPasswordUpdateToken(pythia_buf_t *previousKey, pythia_buf_t *newKey, pythia_buf_t *token) {
  return status([&] { put(token, pythia_update_token(buf(previousKey), buf(newKey))); });
}
EXPORT int TelrorenPythiaUpdateDeblindedWithToken(pythia_buf_t *deblinded, pythia_buf_t *token, pythia_buf_t *updated) {
  return status([&] { put(updated, pythia_update_deblinded(buf(deblinded), buf(token))); });
}

// What this stand-in provides: the low-level wrappers, Pythia (safe from several threads, as it
// keeps no state), and the streaming cipher and signer.
EXPORT int TELROREN_CRYPTO_FEATURE_LOW_LEVEL_WRAP_get() { return 1; }
EXPORT int TELROREN_CRYPTO_FEATURE_PYTHIA_get() { return 1; }
EXPORT int TELROREN_CRYPTO_FEATURE_STREAM_IMPL_get() { return 1; }
EXPORT int TELROREN_CRYPTO_FEATURE_PYTHIA_MT_get() { return 1; }
