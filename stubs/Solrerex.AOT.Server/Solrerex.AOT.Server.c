/*
 * Stand-in for the native licence component Solrerex.AOT.Server.dll (not in the repo), as called by
 * Solrerex.AOT.Client.DllLibraryImport. Same protocol: ProcessData gets the method name (UTF-8) and a buffer
 * holding a UTF-16 JSON dictionary {"Name":{"a":handle,"b":address,"c":length},...}; it writes the output
 * dictionary of the same form back into that buffer and its byte length into *ptr_OutputLength (0 = no output).
 * Output items live in native memory that the caller hands back to FreeNativeMemory.
 * Licence answers always refuse: CheckProduct and GetVIPStatus answer Result 0, GetUpgradeResult answers nothing.
 * GetMachineNo answers this machine's identity, GetExePath the folder this library was loaded from,
 * GetArgs and GetDataTable answer from their input; any other method answers nothing.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MAX_ITEMS 16
#define OUTPUT_CAPACITY 2048 /* the caller's buffer is never smaller */

typedef struct { char name[128]; int64_t a; int64_t b; int32_t c; } Item;

static int parse_input(const uint16_t *in, int length, Item *items)
{
    int chars = length / 2, count = 0, i = 0;
    char *s = malloc((size_t)chars + 1);
    for (i = 0; i < chars; i++) s[i] = in[i] < 128 ? (char)in[i] : '?';
    s[chars] = 0;
    const char *p = s;
    while (count < MAX_ITEMS && (p = strchr(p, '"')) != NULL) {
        const char *end = strchr(p + 1, '"');
        if (end == NULL) break;
        Item *it = &items[count];
        size_t n = (size_t)(end - p - 1) < sizeof(it->name) - 1 ? (size_t)(end - p - 1) : sizeof(it->name) - 1;
        memcpy(it->name, p + 1, n);
        it->name[n] = 0;
        const char *close = strchr(end, '}');
        if (close == NULL) break;
        const char *fa = strstr(end, "\"a\":"), *fb = strstr(end, "\"b\":"), *fc = strstr(end, "\"c\":");
        it->a = fa && fa < close ? strtoll(fa + 4, NULL, 10) : 0;
        it->b = fb && fb < close ? strtoll(fb + 4, NULL, 10) : 0;
        it->c = fc && fc < close ? (int32_t)strtol(fc + 4, NULL, 10) : 0;
        count++;
        p = close + 1;
    }
    free(s);
    return count;
}

static const Item *find(const Item *items, int count, const char *name)
{
    for (int i = 0; i < count; i++)
        if (strcmp(items[i].name, name) == 0) return &items[i];
    return NULL;
}

typedef struct { char json[OUTPUT_CAPACITY / 2]; int used; int count; } Output;

static void add_bytes(Output *o, const char *name, const void *data, int length)
{
    void *copy = NULL;
    if (length > 0) {
        copy = malloc((size_t)length);
        memcpy(copy, data, (size_t)length);
    }
    o->used += snprintf(o->json + o->used, sizeof(o->json) - (size_t)o->used, "%s\"%s\":{\"a\":%lld,\"b\":%lld,\"c\":%d}",
                        o->count++ ? "," : "", name, (long long)(intptr_t)copy, (long long)(intptr_t)copy, length);
}

static void add_string(Output *o, const char *name, const char *ascii)
{
    int n = (int)strlen(ascii);
    uint16_t *wide = malloc((size_t)n * 2 + 2);
    for (int i = 0; i < n; i++) wide[i] = (unsigned char)ascii[i];
    add_bytes(o, name, wide, n * 2);
    free(wide);
}

static void add_int32(Output *o, const char *name, int32_t value)
{
    add_bytes(o, name, &value, 4);
}

/* the UTF-16 string an input item points at, narrowed to ASCII */
static void read_string(const Item *it, char *out, size_t size)
{
    size_t n = 0;
    if (it != NULL && it->b != 0)
        for (int i = 0; i < it->c / 2 && n < size - 1; i++) {
            uint16_t ch = ((const uint16_t *)(intptr_t)it->b)[i];
            out[n++] = ch < 128 ? (char)ch : '?';
        }
    out[n] = 0;
}

static void machine_no(char *out, size_t size)
{
    FILE *f = fopen("/etc/machine-id", "r");
    out[0] = 0;
    if (f != NULL) {
        if (fgets(out, (int)size, f) == NULL) out[0] = 0;
        fclose(f);
    }
    out[strcspn(out, "\r\n")] = 0;
    if (out[0] == 0) gethostname(out, size);
}

static void exe_path(char *out, size_t size)
{
    Dl_info info;
    out[0] = 0;
    if (dladdr((void *)exe_path, &info) && info.dli_fname != NULL) {
        snprintf(out, size, "%s", info.dli_fname);
        char *slash = strrchr(out, '/');
        if (slash != NULL) *slash = 0;
    }
}

void ProcessData(const char *methodName, void *ptr_InputOutput, int length_input, int *ptr_OutputLength)
{
    Item items[MAX_ITEMS];
    int count = length_input > 0 ? parse_input((const uint16_t *)ptr_InputOutput, length_input, items) : 0;
    Output o = { .used = 0, .count = 0 };
    char text[512];
    *ptr_OutputLength = 0;

    if (strcmp(methodName, "CheckProduct") == 0) {
        add_int32(&o, "Result", 0);
    } else if (strcmp(methodName, "GetVIPStatus") == 0) {
        add_string(&o, "AuthorizeDate", "");
        add_int32(&o, "Result", 0);
    } else if (strcmp(methodName, "GetMachineNo") == 0) {
        machine_no(text, sizeof(text));
        add_string(&o, "MachineNo", text);
    } else if (strcmp(methodName, "GetExePath") == 0) {
        exe_path(text, sizeof(text));
        add_string(&o, "Value", text);
    } else if (strcmp(methodName, "GetArgs") == 0) {
        read_string(find(items, count, "Type"), text, sizeof(text));
        add_string(&o, "P1", text);
        read_string(find(items, count, "Value"), text, sizeof(text));
        add_string(&o, "FileName", text);
        add_string(&o, "FileType", "0");
    } else if (strcmp(methodName, "GetDataTable") == 0) {
        const Item *dt = find(items, count, "DataTable");
        if (dt != NULL) add_bytes(&o, "DataTable", (const void *)(intptr_t)dt->b, dt->c);
    }
    if (o.count == 0) return;

    char json[OUTPUT_CAPACITY / 2 + 2];
    int n = snprintf(json, sizeof(json), "{%s}", o.json);
    uint16_t *out = (uint16_t *)ptr_InputOutput;
    for (int i = 0; i < n; i++) out[i] = (unsigned char)json[i];
    *ptr_OutputLength = n * 2;
}

void FreeNativeMemory(void *mptr_GCHandle)
{
    free(mptr_GCHandle);
}
