/* Stands in for the edulabcamcap capture library (a Windows Media Foundation camera wrapper) on Linux:
 * the entry points that the Dordeno.CamCap.MediaFoundation wrappers import. Its cameras are the binary PPM
 * ("P6") files in the engine stand-in's camera folder: $ENGINE_CAMERA_DIR, else $ENGINE_DATA_DIR/Camera,
 * else ./EngineData/Camera. One device per file (sorted by name, named by the file name without ".ppm"),
 * with one stream format: the image's size at 30 frames a second. Reading a frame re-reads the file and
 * copies its pixels as RGB bytes, bottom row first (what Texture2D.LoadRawTextureData takes for RGB24).
 * Results are 0 on success and negative (HRESULT-like) on failure. */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define E_FAIL ((int64_t)-1)
#define FRAME_RATE 30

typedef struct { uint32_t width, height, frame_rate; } stream_format;
typedef struct { stream_format format; uint32_t size; } stream_format_list;
typedef struct { char *path; uint16_t *name, *link; uint32_t width, height; int enabled; } device;
typedef struct { char **paths; uint32_t size; } device_list;

/* Reads a P6 header; returns the offset of the pixels, or -1. */
static long read_header(FILE *f, uint32_t *w, uint32_t *h, uint32_t *max)
{
    uint32_t v[3];
    int c;
    if (fgetc(f) != 'P' || fgetc(f) != '6') return -1;
    for (int i = 0; i < 3; i++) {
        while ((c = fgetc(f)) == '#' || c == ' ' || c == '\t' || c == '\r' || c == '\n')
            if (c == '#') while ((c = fgetc(f)) != '\n' && c != EOF) {}
        if (c < '0' || c > '9') return -1;
        for (v[i] = 0; c >= '0' && c <= '9'; c = fgetc(f)) v[i] = v[i] * 10 + (uint32_t)(c - '0');
    }
    *w = v[0]; *h = v[1]; *max = v[2];
    return (*w == 0 || *h == 0 || *max == 0 || *max > 255) ? -1 : ftell(f); /* one whitespace was read */
}

static uint16_t *utf16(const char *s)
{
    size_t n = strlen(s);
    uint16_t *r = calloc(n + 1, sizeof(uint16_t));
    for (size_t i = 0; i < n; i++) r[i] = (unsigned char)s[i]; /* file names are taken as Latin-1 */
    return r;
}

static char *camera_folder(void)
{
    const char *dir = getenv("ENGINE_CAMERA_DIR"), *data = getenv("ENGINE_DATA_DIR");
    char *r = malloc(4096);
    if (dir) snprintf(r, 4096, "%s", dir);
    else snprintf(r, 4096, "%s/Camera", data ? data : "EngineData");
    return r;
}

static int by_name(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

static void clear_device(device *d)
{
    free(d->path); free(d->name); free(d->link);
    memset(d, 0, sizeof *d);
}

/* Initialize and finalize calls are counted, as Media Foundation's startup and shutdown are: once every
 * initialize has been finalized, the cameras cannot be listed. */
static int initialized;

int64_t ecc_mf_initialize(void) { initialized++; return 0; }
int64_t ecc_mf_finalize(void) { if (!initialized) return E_FAIL; initialized--; return 0; }

void *ecc_mf_device_list_create(void) { return calloc(1, sizeof(device_list)); }

static void clear_list(device_list *l)
{
    for (uint32_t i = 0; i < l->size; i++) free(l->paths[i]);
    free(l->paths);
    l->paths = NULL;
    l->size = 0;
}

void ecc_mf_device_list_delete(void *list)
{
    if (!list) return;
    clear_list(list);
    free(list);
}

int64_t ecc_mf_device_list_update(void *list)
{
    if (!initialized) { clear_list(list); return E_FAIL; }
    device_list *l = list;
    char *folder = camera_folder();
    DIR *dir = opendir(folder);
    struct dirent *e;
    uint32_t capacity = 0;
    clear_list(l);
    while (dir && (e = readdir(dir))) {
        size_t n = strlen(e->d_name);
        if (n <= 4 || strcasecmp(e->d_name + n - 4, ".ppm") != 0) continue;
        if (l->size == capacity) l->paths = realloc(l->paths, (capacity = capacity * 2 + 4) * sizeof(char *));
        l->paths[l->size] = malloc(strlen(folder) + n + 2);
        sprintf(l->paths[l->size++], "%s/%s", folder, e->d_name);
    }
    if (dir) closedir(dir);
    free(folder);
    if (l->size) qsort(l->paths, l->size, sizeof(char *), by_name);
    return 0; /* a missing folder is no cameras */
}

void ecc_mf_device_list_get_size(void *list, uint32_t *size) { *size = list ? ((device_list *)list)->size : 0; }

int64_t ecc_mf_device_list_get_device(void *list, uint32_t index, void *dev)
{
    device_list *l = list;
    device *d = dev;
    if (!l || !d || index >= l->size) return E_FAIL;
    clear_device(d);
    d->path = strdup(l->paths[index]);
    d->link = utf16(d->path);
    char *base = strrchr(d->path, '/') ? strrchr(d->path, '/') + 1 : d->path;
    char *name = strdup(base);
    name[strlen(name) - 4] = 0;
    d->name = utf16(name);
    free(name);
    FILE *f = fopen(d->path, "rb");
    uint32_t max;
    long ok = f ? read_header(f, &d->width, &d->height, &max) : -1;
    if (f) fclose(f);
    if (ok < 0) d->width = d->height = 0;
    return ok < 0 ? E_FAIL : 0;
}

void *ecc_mf_device_create(void) { return calloc(1, sizeof(device)); }

void ecc_mf_device_delete(void *dev)
{
    if (!dev) return;
    clear_device(dev);
    free(dev);
}

int64_t ecc_mf_device_get_name(void *dev, uint16_t **name) { *name = dev ? ((device *)dev)->name : NULL; return *name ? 0 : E_FAIL; }
int64_t ecc_mf_device_get_link(void *dev, uint16_t **link) { *link = dev ? ((device *)dev)->link : NULL; return *link ? 0 : E_FAIL; }

int64_t ecc_mf_device_enable(void *dev)
{
    device *d = dev;
    if (!d || !d->path || d->width == 0) return E_FAIL;
    d->enabled = 1;
    return 0;
}

void ecc_mf_device_disable(void *dev) { if (dev) ((device *)dev)->enabled = 0; }

int64_t ecc_mf_device_get_stream_format(void *dev, void *format)
{
    device *d = dev;
    stream_format *f = format;
    if (!d || !f || d->width == 0) return E_FAIL;
    f->width = d->width; f->height = d->height; f->frame_rate = FRAME_RATE;
    return 0;
}

int64_t ecc_mf_device_set_stream_format(void *dev, void *format)
{
    device *d = dev;
    stream_format *f = format;
    /* The device has one format: only its own size is accepted. */
    return d && f && f->width == d->width && f->height == d->height ? 0 : E_FAIL;
}

int64_t ecc_mf_device_get_stream_format_list(void *dev, void *list)
{
    stream_format_list *l = list;
    if (!l) return E_FAIL;
    l->size = ecc_mf_device_get_stream_format(dev, &l->format) == 0 ? 1 : 0;
    return l->size ? 0 : E_FAIL;
}

int64_t ecc_mf_device_read_frame(void *dev, void *data)
{
    device *d = dev;
    uint32_t w, h, max;
    if (!d || !d->enabled || !data) return E_FAIL;
    FILE *f = fopen(d->path, "rb");
    if (!f) return E_FAIL;
    long offset = read_header(f, &w, &h, &max);
    size_t row = (size_t)w * 3;
    unsigned char *pixels = offset < 0 || w != d->width || h != d->height ? NULL : malloc(row * h);
    int64_t result = pixels && fread(pixels, 1, row * h, f) == row * h ? 0 : E_FAIL;
    fclose(f);
    for (uint32_t y = 0; result == 0 && y < h; y++) {
        unsigned char *to = (unsigned char *)data + (size_t)y * row, *from = pixels + (size_t)(h - 1 - y) * row;
        for (size_t i = 0; i < row; i++) to[i] = (unsigned char)(from[i] * 255u / max);
    }
    free(pixels);
    return result;
}

void *ecc_mf_stream_format_create(void) { return calloc(1, sizeof(stream_format)); }
void ecc_mf_stream_format_delete(void *format) { free(format); }

int64_t ecc_mf_stream_format_get_resolution(void *format, uint32_t *width, uint32_t *height)
{
    stream_format *f = format;
    *width = f ? f->width : 0;
    *height = f ? f->height : 0;
    return f ? 0 : E_FAIL;
}

int64_t ecc_mf_stream_format_get_frame_rate(void *format, uint32_t *frame_rate)
{
    stream_format *f = format;
    *frame_rate = f ? f->frame_rate : 0;
    return f ? 0 : E_FAIL;
}

void *ecc_mf_stream_format_list_create(void) { return calloc(1, sizeof(stream_format_list)); }
void ecc_mf_stream_format_list_delete(void *list) { free(list); }

int64_t ecc_mf_stream_format_list_get_format(void *list, uint32_t index, void *format)
{
    stream_format_list *l = list;
    if (!l || !format || index >= l->size) return E_FAIL;
    *(stream_format *)format = l->format;
    return 0;
}

void ecc_mf_stream_format_list_get_size(void *list, uint32_t *size) { *size = list ? ((stream_format_list *)list)->size : 0; }
