/*
 * Stand-in for the native form-processing engine library "formprocengine" that
 * DormeTra.FormProc.Engine (019) P/Invokes. The real engine cannot be had; this plain library
 * keeps its entry points and does the plainest work their names imply: Init records the company,
 * product and log level, and every other call fails until it is made; processing a page reads the
 * image file and writes a result file for it into the output folder (a page the image does not
 * have is an invalid argument); processing a folder does that for each image file in it, skipping
 * other files. It recognises no form and applies no rule. Strings are UTF-16, as the
 * wrapper marshals them (LPWStr). Built by DormeTra.FormProc.csproj into libformprocengine.so.
 *
 * Result codes: 0 success, else one of the OPFP_E_* values below.
 */
#define _GNU_SOURCE /* memmem */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define OPFP_OK 0
#define OPFP_E_NOTINIT -1   /* called before OPFP_InitW or after OPFP_Quit */
#define OPFP_E_ARG -2       /* missing or invalid argument */
#define OPFP_E_NOFILE -3    /* image, folder or definition file not found */
#define OPFP_E_WRITE -4     /* output cannot be written */
#define OPFP_E_NORULE -5    /* no such field rule */

typedef uint16_t wchar16;

static int initialised;
static char company[256], product[256];
static int log_level;

/* UTF-16 to UTF-8 (0 for a null string). Caller frees. */
static char *utf8(const wchar16 *s)
{
    size_t n = 0, o = 0;
    char *r;
    if (!s)
        return 0;
    while (s[n])
        n++;
    r = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            r[o++] = (char)c;
        else if (c < 0x800) {
            r[o++] = (char)(0xC0 | c >> 6);
            r[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            r[o++] = (char)(0xE0 | c >> 12);
            r[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            r[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            r[o++] = (char)(0xF0 | c >> 18);
            r[o++] = (char)(0x80 | (c >> 12 & 0x3F));
            r[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            r[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    r[o] = 0;
    return r;
}

static void copy8(char *dst, size_t size, const wchar16 *s)
{
    char *u = utf8(s);
    snprintf(dst, size, "%s", u ? u : "");
    free(u);
}

static int is_file(const char *p)
{
    struct stat st;
    return p && stat(p, &st) == 0 && S_ISREG(st.st_mode);
}

static int is_dir(const char *p)
{
    struct stat st;
    return p && stat(p, &st) == 0 && S_ISDIR(st.st_mode);
}

static void xml_text(FILE *f, const char *s)
{
    for (; s && *s; s++) {
        switch (*s) {
        case '&': fputs("&amp;", f); break;
        case '<': fputs("&lt;", f); break;
        case '>': fputs("&gt;", f); break;
        case '"': fputs("&quot;", f); break;
        default: fputc(*s, f);
        }
    }
}

static const char *image_format(const unsigned char *h, size_t n)
{
    if (n >= 8 && !memcmp(h, "\x89PNG", 4)) return "PNG";
    if (n >= 4 && (!memcmp(h, "II*\0", 4) || !memcmp(h, "MM\0*", 4))) return "TIFF";
    if (n >= 3 && !memcmp(h, "\xFF\xD8\xFF", 3)) return "JPEG";
    if (n >= 2 && !memcmp(h, "BM", 2)) return "BMP";
    if (n >= 4 && !memcmp(h, "GIF8", 4)) return "GIF";
    if (n >= 4 && !memcmp(h, "%PDF", 4)) return "PDF";
    return "unknown";
}

/* The value of n bytes of a TIFF file in its byte order. */
static uint32_t tiff_value(const unsigned char *b, int n, int big)
{
    uint32_t v = 0;
    for (int i = 0; i < n; i++)
        v = v << 8 | b[big ? i : n - 1 - i];
    return v;
}

/* Pages of an image file: a TIFF has one for each image directory that can be read, a PDF one for
 * each page object, the other image formats one; a file that is not an image has none. */
static int page_count(const char *img)
{
    unsigned char b[8];
    char *data, *p, *q;
    int pages = 0, big;
    size_t n;
    uint32_t offset, *seen = NULL;
    FILE *f = fopen(img, "rb");
    const char *format;
    if (!f)
        return 0;
    n = fread(b, 1, sizeof b, f);
    format = image_format(b, n);
    if (!strcmp(format, "TIFF")) {
        big = b[0] == 'M';
        offset = n == 8 ? tiff_value(b + 4, 4, big) : 0;
        while (offset && !fseek(f, offset, SEEK_SET) && fread(b, 1, 2, f) == 2
               && !fseek(f, tiff_value(b, 2, big) * 12L, SEEK_CUR) && fread(b, 1, 4, f) == 4) {
            int i = 0;
            while (i < pages && seen[i] != offset)
                i++;
            if (i < pages)
                break; /* the chain points back to a page already counted */
            seen = realloc(seen, (pages + 1) * sizeof *seen);
            seen[pages++] = offset;
            offset = tiff_value(b, 4, big);
        }
        free(seen);
    } else if (!strcmp(format, "PDF")) {
        fseek(f, 0, SEEK_END);
        n = (size_t)ftell(f);
        data = malloc(n + 1);
        fseek(f, 0, SEEK_SET);
        n = fread(data, 1, n, f);
        for (p = data; (p = memmem(p, data + n - p, "/Type", 5)); p += 5) {
            for (q = p + 5; q < data + n && *q && strchr(" \t\r\n", *q); q++)
                ;
            if (data + n - q > 5 && !memcmp(q, "/Page", 5) && q[5] != 's')
                pages++;
        }
        free(data);
    } else if (strcmp(format, "unknown"))
        pages = 1;
    fclose(f);
    return pages;
}

/* Reads one image file and writes <outdir>/<image name>.<page>.xml. Definitions are UTF-8 paths. */
static int process_file(const char *img, int page, char **defs, const char *outdir, const char *locale, const char *settings)
{
    unsigned char head[8];
    size_t n, size = 0;
    const char *name;
    char *out;
    FILE *f, *o;
    if (!is_file(img))
        return OPFP_E_NOFILE;
    if (settings && *settings && !is_file(settings))
        return OPFP_E_NOFILE;
    for (char **d = defs; d && *d; d++)
        if (!is_file(*d))
            return OPFP_E_NOFILE;
    if (page >= page_count(img))
        return OPFP_E_ARG;
    if (!(f = fopen(img, "rb")))
        return OPFP_E_NOFILE;
    n = fread(head, 1, sizeof head, f);
    fseek(f, 0, SEEK_END);
    size = (size_t)ftell(f);
    fclose(f);
    name = strrchr(img, '/') ? strrchr(img, '/') + 1 : img;
    out = malloc(strlen(outdir) + strlen(name) + 32);
    sprintf(out, "%s/%s.%d.xml", outdir, name, page);
    o = fopen(out, "w");
    free(out);
    if (!o)
        return OPFP_E_WRITE;
    fputs("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<FormProcResult image=\"", o);
    xml_text(o, img);
    fprintf(o, "\" page=\"%d\" format=\"%s\" bytes=\"%lu\" locale=\"", page, image_format(head, n), (unsigned long)size);
    xml_text(o, locale);
    fputs("\" settings=\"", o);
    xml_text(o, settings);
    fputs("\" company=\"", o);
    xml_text(o, company);
    fputs("\" product=\"", o);
    xml_text(o, product);
    fputs("\">\n", o);
    for (char **d = defs; d && *d; d++) {
        fputs("  <Definition file=\"", o);
        xml_text(o, *d);
        fputs("\" />\n", o);
    }
    fputs("</FormProcResult>\n", o);
    if (fclose(o) != 0)
        return OPFP_E_WRITE;
    if (log_level > 0)
        fprintf(stderr, "formprocengine: %s page %d processed\n", img, page);
    return OPFP_OK;
}

/* UTF-8 copies of the zero-terminated definition list (a null list gives none). */
static char **defs8(const wchar16 **defs)
{
    size_t n = 0;
    char **r;
    while (defs && defs[n])
        n++;
    r = calloc(n + 1, sizeof *r);
    for (size_t i = 0; i < n; i++)
        r[i] = utf8(defs[i]);
    return r;
}

static void free_defs(char **d)
{
    for (char **p = d; *p; p++)
        free(*p);
    free(d);
}

int OPFP_InitW(const wchar16 *companyName, const wchar16 *productName, int level)
{
    if (!companyName || !companyName[0] || !productName || !productName[0])
        return OPFP_E_ARG;
    copy8(company, sizeof company, companyName);
    copy8(product, sizeof product, productName);
    log_level = level;
    initialised = 1;
    return OPFP_OK;
}

int OPFP_Quit(void)
{
    if (!initialised)
        return OPFP_E_NOTINIT;
    initialised = 0;
    company[0] = product[0] = 0;
    return OPFP_OK;
}

int OPFP_ProcessPageW(const wchar16 *imgFile, int pageNum, const wchar16 **opfdFiles, const wchar16 *outputDir, const wchar16 *locale, const wchar16 *settingsFile)
{
    char *img, *out, *loc, *set, **defs;
    int r;
    if (!initialised)
        return OPFP_E_NOTINIT;
    if (!imgFile || !outputDir || pageNum < 0)
        return OPFP_E_ARG;
    img = utf8(imgFile);
    out = utf8(outputDir);
    loc = utf8(locale);
    set = utf8(settingsFile);
    defs = defs8(opfdFiles);
    r = is_dir(out) ? process_file(img, pageNum, defs, out, loc, set) : OPFP_E_NOFILE;
    free_defs(defs);
    free(img);
    free(out);
    free(loc);
    free(set);
    return r;
}

int OPFP_ProcessW(const wchar16 *inputFolder, const wchar16 **opfdFiles, const wchar16 *outputDir, const wchar16 *locale)
{
    char *in, *out, *loc, **defs, *path;
    struct dirent *e;
    DIR *dir;
    int r = OPFP_OK;
    if (!initialised)
        return OPFP_E_NOTINIT;
    if (!inputFolder || !outputDir)
        return OPFP_E_ARG;
    in = utf8(inputFolder);
    out = utf8(outputDir);
    loc = utf8(locale);
    defs = defs8(opfdFiles);
    if (!is_dir(out) || !(dir = opendir(in)))
        r = OPFP_E_NOFILE;
    else {
        while (r == OPFP_OK && (e = readdir(dir))) {
            path = malloc(strlen(in) + strlen(e->d_name) + 2);
            sprintf(path, "%s/%s", in, e->d_name);
            if (is_file(path) && page_count(path) > 0)
                r = process_file(path, 0, defs, out, loc, 0);
            free(path);
        }
        closedir(dir);
    }
    free_defs(defs);
    free(in);
    free(out);
    free(loc);
    return r;
}

int OPFP_DiagRuleW(const wchar16 *fieldId, int rowIndex, int ruleIndex)
{
    if (!initialised)
        return OPFP_E_NOTINIT;
    if (!fieldId || !fieldId[0] || rowIndex < 0 || ruleIndex < 0)
        return OPFP_E_ARG;
    /* The stand-in applies no field rules, so there is none to diagnose. */
    return OPFP_E_NORULE;
}
