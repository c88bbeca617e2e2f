/* Stand-in for the two Windows kernel32 calls that Solrerex.Common.Ini.IniFile makes
   (GetPrivateProfileStringW, WritePrivateProfileStringW): Windows is the host there, so on this machine
   this small library, built by Solrerex.Common's build as libkernel32.so, reads and writes real .ini files.
   Strings come in as UTF-16 (CharSet.Unicode); the file is kept as UTF-8 text. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wchar16;

static char *to_utf8(const wchar16 *s)
{
    size_t n = 0, i = 0, o = 0;
    if (!s) return NULL;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) { c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00); }
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

/* copies UTF-8 text into a UTF-16 buffer of size units (with its terminator); returns the units written */
static int to_utf16(const char *s, wchar16 *buf, int size)
{
    const unsigned char *p = (const unsigned char *)s;
    int o = 0;
    if (size <= 0) return 0;
    while (*p && o < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (o + 2 > size - 1) break;
            c -= 0x10000; buf[o++] = 0xD800 + (c >> 10); buf[o++] = 0xDC00 + (c & 0x3FF);
        } else buf[o++] = (wchar16)c;
    }
    buf[o] = 0;
    return o;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *data;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET);
    data = malloc(n + 1);
    n = (long)fread(data, 1, n, f);
    data[n] = 0;
    fclose(f);
    if ((unsigned char)data[0] == 0xEF && (unsigned char)data[1] == 0xBB && (unsigned char)data[2] == 0xBF) memmove(data, data + 3, n - 2);
    return data;
}

/* section header "[name]" -> 1 when it names section */
static int is_section(const char *line, const char *section)
{
    size_t n = strlen(section);
    return line[0] == '[' && strncasecmp(line + 1, section, n) == 0 && line[n + 1] == ']';
}

/* "key=value" -> the value when the key matches, else NULL */
static char *key_value(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    char name[1024];
    size_t n;
    if (!eq || line[0] == ';' || line[0] == '[') return NULL;
    n = (size_t)(eq - line) < sizeof(name) - 1 ? (size_t)(eq - line) : sizeof(name) - 1;
    memcpy(name, line, n); name[n] = 0;
    return strcasecmp(trim(name), key) == 0 ? trim(eq + 1) : NULL;
}

int GetPrivateProfileStringW(const wchar16 *section, const wchar16 *key, const wchar16 *def, wchar16 *retVal, int size, const wchar16 *filePath)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *path = to_utf8(filePath), *d = to_utf8(def);
    char *data = path ? read_file(path) : NULL;
    const char *found = d ? d : "";
    int in_section = 0, n;
    char *line, *save = NULL;
    if (data && sec && k) {
        for (line = strtok_r(data, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
            char *t = trim(line), *v;
            if (t[0] == '[') { in_section = is_section(t, sec); continue; }
            if (in_section && (v = key_value(t, k)) != NULL) { found = v; break; }
        }
    }
    n = to_utf16(found, retVal, size);
    free(sec); free(k); free(path); free(d); free(data);
    return n;
}

int64_t WritePrivateProfileStringW(const wchar16 *section, const wchar16 *key, const wchar16 *val, const wchar16 *filePath)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *v = to_utf8(val), *path = to_utf8(filePath);
    char *data, *line, *save = NULL;
    int in_section = 0, had_section = 0, written = 0;
    FILE *f;
    if (!sec || !k || !path) { free(sec); free(k); free(v); free(path); return 0; }
    data = read_file(path);
    f = fopen(path, "wb");
    if (!f) { free(sec); free(k); free(v); free(path); free(data); return 0; }
    if (data) {
        for (line = strtok_r(data, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
            char copy[4096], *t;
            snprintf(copy, sizeof(copy), "%s", line);
            t = trim(copy);
            if (t[0] == '[') {
                if (in_section && !written && v) { fprintf(f, "%s=%s\n", k, v); written = 1; }
                in_section = is_section(t, sec);
                had_section |= in_section;
            } else if (in_section && key_value(t, k)) {
                if (v && !written) { fprintf(f, "%s=%s\n", k, v); written = 1; }
                continue;
            }
            fprintf(f, "%s\n", trim(line));
        }
    }
    if (!written && v) {
        if (!had_section) fprintf(f, "[%s]\n", sec);
        fprintf(f, "%s=%s\n", k, v);
    }
    fclose(f);
    free(sec); free(k); free(v); free(path); free(data);
    return 1;
}
