/* A short native host for csharp_plugin: usage host RUNTIME_DIR PLUGIN_DIR NAME [INT...] */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>

typedef int (*init_fn)(const char *, const char *, int, const char **, const char **, void **, unsigned *);
typedef int (*create_fn)(void *, unsigned, const char *, const char *, const char *, void **);
typedef int (*shutdown_fn)(void *, unsigned);
static void *host, *coreclr;
static unsigned domain;

static void *get(const char *method)
{
    void *f = NULL;
    if (((create_fn)dlsym(coreclr, "coreclr_create_delegate"))(host, domain, "csharp_plugin", "csharp_plugin.Main", method, &f))
        printf("no method %s\n", method), exit(1);
    return f;
}

int main(int argc, char **argv)
{
    if (argc < 4)
        return printf("usage: host RUNTIME_DIR PLUGIN_DIR NAME [INT...]\n"), 2;
    char path[8300], dir[4096], *key = "APP_PATHS";
    snprintf(path, sizeof path, "%s/libcoreclr.so", argv[1]);
    if (!(coreclr = dlopen(path, RTLD_NOW)))
        return printf("cannot load %s\n", path), 1;
    snprintf(path, sizeof path, "%s:%s", argv[1], realpath(argv[2], dir) ? dir : argv[2]);
    const char *value = path;
    if (((init_fn)dlsym(coreclr, "coreclr_initialize"))(argv[0], "host", 1, (const char **)&key, &value, &host, &domain))
        return printf("cannot start the runtime\n"), 1;
    int n = argc - 4, ints[n + 3], *rgb;
    for (int i = 0; i < n + 3; i++)
        ints[i] = i < n ? atoi(argv[i + 4]) : 0;
    printf("%s\n", ((char *(*)(const char *))get("Hello"))(argv[3]));
    printf("%d\n", ((int (*)(int, int *))get("Multiply"))(n, ints));
    rgb = ((int *(*)(int, int, int))get("NewRGBInstance"))(ints[0], ints[1], ints[2]);
    printf("%d %d %d\n", rgb[0], rgb[1], rgb[2]);
    ((void (*)(int, int *))get("FillBuffer"))(n, ints);
    for (int i = 0; i < n; i++)
        printf("%d ", ints[i]);
    printf("\n");
    ((shutdown_fn)dlsym(coreclr, "coreclr_shutdown"))(host, domain);
}
