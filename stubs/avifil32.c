/* Stands in for the Windows AVIFile library (avifil32.dll), which these machines lack: the eight
 * calls AviWriter makes, with the signatures it marshals (file and stream handles are pointers).
 * Writes a real AVI 1.0 file with one video stream: RIFF 'AVI ', LIST 'hdrl' (avih, LIST 'strl'
 * with strh and strf), LIST 'movi' (one '00db' chunk a frame) and 'idx1'. Only new files, frames
 * appended in order; the header sizes are patched when the file is released. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define AVIERR(n) ((int)(0x80044000u + (n)))
#define AVIERR_UNSUPPORTED AVIERR(101)
#define AVIERR_BADFORMAT AVIERR(102)
#define AVIERR_MEMORY AVIERR(103)
#define AVIERR_BADPARAM AVIERR(106)
#define AVIERR_BADHANDLE AVIERR(108)
#define AVIERR_FILEWRITE AVIERR(110)
#define AVIERR_FILEOPEN AVIERR(111)
#define CO_E_NOTINITIALIZED ((int)0x800401F0u)
#define OF_CREATE 0x1000
#define AVIIF_KEYFRAME 0x10
#define AVIF_HASINDEX 0x10
#define MAXSIZE 0x7FFFFFFFu

#pragma pack(push, 1)
typedef struct {	/* AviWriter.AVISTREAMINFO */
	uint32_t fccType, fccHandler, dwFlags, dwCaps;
	uint16_t wPriority, wLanguage;
	uint32_t dwScale, dwRate, dwStart, dwLength, dwInitialFrames, dwSuggestedBufferSize,
		dwQuality, dwSampleSize, left, top, right, bottom, dwEditCount, dwFormatChangeCount;
	char szName[64];
} AVISTREAMINFO;
#pragma pack(pop)

typedef struct { uint32_t flags, offset, size; } IndexEntry;

typedef struct AviFile {
	FILE *f;
	int hasStream, released;
	AVISTREAMINFO info;
	unsigned char format[1024];
	int formatSize;
	IndexEntry *index;
	uint32_t frames, capacity, moviStart, moviSize;
} AviFile;

static int initCount;

static void put16(FILE *f, uint32_t v) { fputc(v & 0xFF, f); fputc((v >> 8) & 0xFF, f); }
static void put32(FILE *f, uint32_t v) { put16(f, v & 0xFFFF); put16(f, v >> 16); }
static void fcc(FILE *f, const char *s) { fwrite(s, 1, 4, f); }

static uint32_t strlSize(AviFile *a)
{
	return a->hasStream && a->formatSize ? 4 + 8 + 56 + 8 + ((a->formatSize + 1) & ~1) : 0;
}

/* Everything in front of the frames; the same length each time, so it can be written again. */
static void writeHeader(AviFile *a)
{
	FILE *f = a->f;
	AVISTREAMINFO *s = &a->info;
	uint32_t strl = strlSize(a), hdrl = 4 + 8 + 56 + (strl ? 8 + strl : 0);
	uint32_t idx1 = 8 + a->frames * 16;
	uint32_t scale = s->dwScale ? s->dwScale : 1, rate = s->dwRate ? s->dwRate : 1;

	fseek(f, 0, SEEK_SET);
	fcc(f, "RIFF"); put32(f, 4 + 8 + hdrl + 8 + 4 + a->moviSize + idx1); fcc(f, "AVI ");
	fcc(f, "LIST"); put32(f, hdrl); fcc(f, "hdrl");
	fcc(f, "avih"); put32(f, 56);
	put32(f, (uint32_t)(1000000.0 * scale / rate + 0.5));
	put32(f, (uint32_t)((double)s->dwSuggestedBufferSize * rate / scale));
	put32(f, 0); put32(f, AVIF_HASINDEX); put32(f, a->frames); put32(f, s->dwInitialFrames);
	put32(f, strl ? 1 : 0); put32(f, s->dwSuggestedBufferSize);
	put32(f, s->right - s->left); put32(f, s->bottom - s->top);
	put32(f, 0); put32(f, 0); put32(f, 0); put32(f, 0);
	if (strl) {
		fcc(f, "LIST"); put32(f, strl); fcc(f, "strl");
		fcc(f, "strh"); put32(f, 56);
		put32(f, s->fccType); put32(f, s->fccHandler); put32(f, s->dwFlags);
		put16(f, s->wPriority); put16(f, s->wLanguage); put32(f, s->dwInitialFrames);
		put32(f, s->dwScale); put32(f, s->dwRate); put32(f, s->dwStart); put32(f, a->frames);
		put32(f, s->dwSuggestedBufferSize); put32(f, s->dwQuality); put32(f, s->dwSampleSize);
		put16(f, s->left); put16(f, s->top); put16(f, s->right); put16(f, s->bottom);
		fcc(f, "strf"); put32(f, a->formatSize);
		fwrite(a->format, 1, a->formatSize, f);
		if (a->formatSize & 1)
			fputc(0, f);
	}
	fcc(f, "LIST"); put32(f, 4 + a->moviSize); fcc(f, "movi");
	a->moviStart = (uint32_t)ftell(f) - 4;
}

void AVIFileInit(void) { initCount++; }

void AVIFileExit(void) { if (initCount > 0) initCount--; }

int AVIFileOpen(AviFile **ppfile, const char *szFile, int uMode, int pclsidHandler)
{
	AviFile *a;
	if (initCount == 0)
		return CO_E_NOTINITIALIZED;
	if (!(uMode & OF_CREATE) || pclsidHandler)
		return AVIERR_UNSUPPORTED;
	a = calloc(1, sizeof(AviFile));
	if (!a)
		return AVIERR_MEMORY;
	a->f = fopen(szFile, "w+b");
	if (!a->f) {
		free(a);
		return AVIERR_FILEOPEN;
	}
	*ppfile = a;
	return 0;
}

int AVIFileCreateStream(AviFile *a, AviFile **ppavi, const AVISTREAMINFO *psi)
{
	*ppavi = NULL;
	if (!a)
		return AVIERR_BADHANDLE;
	if (a->hasStream || psi->fccType != 0x73646976 /* vids */)
		return AVIERR_UNSUPPORTED;
	a->info = *psi;
	a->hasStream = 1;
	*ppavi = a;
	return 0;
}

int AVIStreamSetFormat(AviFile *pavi, int lPos, const void *lpFormat, int cbFormat)
{
	if (!pavi || !pavi->hasStream || pavi->released)
		return AVIERR_BADHANDLE;
	if (pavi->frames || lPos != 0)
		return AVIERR_UNSUPPORTED;
	if (cbFormat < 40 || cbFormat > (int)sizeof(pavi->format))
		return AVIERR_BADFORMAT;
	memcpy(pavi->format, lpFormat, cbFormat);
	pavi->formatSize = cbFormat;
	return 0;
}

/* plSampWritten and plBytesWritten come as the two ints AviWriter passes (0). */
int AVIStreamWrite(AviFile *pavi, int lStart, int lSamples, const void *lpBuffer, int cbBuffer,
	int dwFlags, int plSampWritten, int plBytesWritten)
{
	uint32_t padded = ((uint32_t)cbBuffer + 1) & ~1u;
	if (!pavi || !pavi->hasStream || pavi->released)
		return AVIERR_BADHANDLE;
	if (!pavi->formatSize)
		return AVIERR_BADFORMAT;
	if ((lStart != -1 && (uint32_t)lStart != pavi->frames) || lSamples != 1 || cbBuffer < 0 || !lpBuffer)
		return AVIERR_BADPARAM;
	if ((uint64_t)pavi->moviStart + pavi->moviSize + 8 + padded + 16ull * (pavi->frames + 1) + 8 > MAXSIZE)
		return AVIERR_FILEWRITE;
	if (pavi->frames == pavi->capacity) {
		uint32_t n = pavi->capacity ? pavi->capacity * 2 : 64;
		IndexEntry *p = realloc(pavi->index, n * sizeof(IndexEntry));
		if (!p)
			return AVIERR_MEMORY;
		pavi->index = p;
		pavi->capacity = n;
	}
	if (pavi->frames == 0)
		writeHeader(pavi);
	fseek(pavi->f, pavi->moviStart + 4 + pavi->moviSize, SEEK_SET);
	fcc(pavi->f, "00db"); put32(pavi->f, cbBuffer);
	if (fwrite(lpBuffer, 1, cbBuffer, pavi->f) != (size_t)cbBuffer || ((cbBuffer & 1) && fputc(0, pavi->f) == EOF))
		return AVIERR_FILEWRITE;
	pavi->index[pavi->frames].flags = dwFlags & AVIIF_KEYFRAME;
	pavi->index[pavi->frames].offset = 4 + pavi->moviSize;
	pavi->index[pavi->frames].size = cbBuffer;
	pavi->frames++;
	pavi->moviSize += 8 + padded;
	return 0;
}

int AVIStreamRelease(AviFile *pavi)
{
	if (!pavi || !pavi->hasStream || pavi->released)
		return AVIERR_BADHANDLE;
	pavi->released = 1;
	return 0;
}

/* Writes idx1 after the frames, then the header again with the final sizes and counts. */
int AVIFileRelease(AviFile *a)
{
	uint32_t i;
	int err;
	if (!a)
		return AVIERR_BADHANDLE;
	writeHeader(a);
	fseek(a->f, a->moviStart + 4 + a->moviSize, SEEK_SET);
	fcc(a->f, "idx1"); put32(a->f, a->frames * 16);
	for (i = 0; i < a->frames; i++) {
		fcc(a->f, "00db"); put32(a->f, a->index[i].flags);
		put32(a->f, a->index[i].offset); put32(a->f, a->index[i].size);
	}
	err = ferror(a->f);
	if (fclose(a->f) != 0)
		err = 1;
	free(a->index);
	free(a);
	return err ? AVIERR_FILEWRITE : 0;
}
