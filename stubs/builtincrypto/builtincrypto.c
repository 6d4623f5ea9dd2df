/* Stand-in for the native encryption library (a Windows DLL) that PasswordConverter (006)
 * extracts from its resource "DormeTra.RendaVan.JobDesign.BuiltIn" and loads with LoadLibrary:
 * Encrypt and Decrypt of a password, cdecl, UTF-16 in, BSTR out (the caller frees it).
 * Encrypt: the text and a 4-byte checksum of it, enciphered with ChaCha20 under this library's
 * key and a random nonce, written as Base64 of nonce and cipher text. Decrypt reverses it and
 * answers NULL for text that is not such a cipher (bad Base64, length or checksum). */
#include <windows.h>
#include <oleauto.h>
#include <bcrypt.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static const uint32_t key[8] = { 0x5d1c7a43, 0x9e02b6f1, 0x27c4e88d, 0xb3a9015e, 0x6f4d2c90, 0x08e7f3a6, 0xc15b7d24, 0x7a90e1cb };
static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

#define ROTL(v, n) ((v) << (n) | (v) >> (32 - (n)))
#define QR(a, b, c, d) a += b; d ^= a; d = ROTL(d, 16); c += d; b ^= c; b = ROTL(b, 12); a += b; d ^= a; d = ROTL(d, 8); c += d; b ^= c; b = ROTL(b, 7)

/* XORs data with the ChaCha20 key stream of key and nonce */
static void chacha20(uint8_t *data, size_t len, const uint8_t nonce[8])
{
	uint32_t s[16], x[16];
	uint8_t block[64];
	size_t i, j;
	for (i = 0; i < len; i += 64) {
		s[0] = 0x61707865; s[1] = 0x3320646e; s[2] = 0x79622d32; s[3] = 0x6b206574;
		memcpy(s + 4, key, 32);
		s[12] = (uint32_t)(i / 64); s[13] = 0;
		memcpy(s + 14, nonce, 8);
		memcpy(x, s, sizeof x);
		for (j = 0; j < 10; j++) {
			QR(x[0], x[4], x[8], x[12]); QR(x[1], x[5], x[9], x[13]); QR(x[2], x[6], x[10], x[14]); QR(x[3], x[7], x[11], x[15]);
			QR(x[0], x[5], x[10], x[15]); QR(x[1], x[6], x[11], x[12]); QR(x[2], x[7], x[8], x[13]); QR(x[3], x[4], x[9], x[14]);
		}
		for (j = 0; j < 16; j++) {
			uint32_t v = x[j] + s[j];
			block[4 * j] = (uint8_t)v; block[4 * j + 1] = (uint8_t)(v >> 8); block[4 * j + 2] = (uint8_t)(v >> 16); block[4 * j + 3] = (uint8_t)(v >> 24);
		}
		for (j = 0; j < 64 && i + j < len; j++)
			data[i + j] ^= block[j];
	}
}

static uint32_t checksum(const uint8_t *data, size_t len)
{
	uint32_t h = 2166136261u;
	while (len--)
		h = (h ^ *data++) * 16777619u;
	return h;
}

__declspec(dllexport) BSTR Encrypt(const WCHAR *message)
{
	size_t chars = wcslen(message), len = 8 + 2 * chars + 4, i, o = 0;
	uint8_t *data = malloc(len);
	WCHAR *text = malloc(2 * (4 * (len + 2) / 3 + 1));
	BSTR result = NULL;
	if (BCryptGenRandom(NULL, data, 8, BCRYPT_USE_SYSTEM_PREFERRED_RNG) != 0)
		goto done;
	memcpy(data + 8, message, 2 * chars);
	uint32_t sum = checksum(data + 8, 2 * chars);
	memcpy(data + 8 + 2 * chars, &sum, 4);
	chacha20(data + 8, len - 8, data);
	for (i = 0; i < len; i += 3) {
		uint32_t v = data[i] << 16 | (i + 1 < len ? data[i + 1] << 8 : 0) | (i + 2 < len ? data[i + 2] : 0);
		text[o++] = b64[v >> 18];
		text[o++] = b64[v >> 12 & 63];
		text[o++] = i + 1 < len ? b64[v >> 6 & 63] : '=';
		text[o++] = i + 2 < len ? b64[v & 63] : '=';
	}
	result = SysAllocStringLen(text, (UINT)o);
done:
	free(data); free(text);
	return result;
}

__declspec(dllexport) BSTR Decrypt(const WCHAR *cipher)
{
	size_t chars = wcslen(cipher), len = 0, i;
	uint8_t *data;
	BSTR result = NULL;
	uint32_t bits = 0, sum;
	int count = 0;
	if (chars % 4)
		return NULL;
	data = malloc(chars / 4 * 3 + 1);
	for (i = 0; i < chars; i++) {
		const char *p = cipher[i] < 128 && cipher[i] ? strchr(b64, cipher[i]) : NULL;
		if (!p) {
			/* '=' only as the padding at the end */
			if (cipher[i] != '=' || i < chars - 2 || (i == chars - 2 && cipher[i + 1] != '='))
				goto done;
			continue;
		}
		bits = bits << 6 | (uint32_t)(p - b64);
		if (++count == 4) {
			data[len++] = (uint8_t)(bits >> 16); data[len++] = (uint8_t)(bits >> 8); data[len++] = (uint8_t)bits;
			count = 0; bits = 0;
		}
	}
	if (count == 3) {
		data[len++] = (uint8_t)(bits >> 10); data[len++] = (uint8_t)(bits >> 2);
	} else if (count == 2)
		data[len++] = (uint8_t)(bits >> 4);
	else if (count)
		goto done;
	if (len < 12 || (len - 12) % 2)
		goto done;
	chacha20(data + 8, len - 8, data);
	memcpy(&sum, data + len - 4, 4);
	if (sum == checksum(data + 8, len - 12))
		result = SysAllocStringLen((const WCHAR *)(data + 8), (UINT)((len - 12) / 2));
done:
	free(data);
	return result;
}
