/* Stand-in for UnmanagedExports' export step, which runs only on Windows under the old .NET
 * Framework tools: a native Execute export that calls dllexport_issue.ExportedFunctions.Execute
 * through the hostfxr of the running .NET process. */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>

typedef int (*get_delegate_fn)(void *context, int type, void **delegate);
typedef int (*get_function_pointer_fn)(const char *type, const char *method, const char *delegate_type,
                                       void *load_context, void *reserved, void **function);
enum { hdt_get_function_pointer = 6 };

static void fail(const char *why)
{
    fprintf(stderr, "ExportLib: %s\n", why);
    exit(1);
}

void Execute(void)
{
    void *hostfxr = dlopen("libhostfxr.so", RTLD_LAZY | RTLD_NOLOAD);
    if (!hostfxr)
        fail("no hostfxr in this process");
    get_delegate_fn get_delegate = (get_delegate_fn)dlsym(hostfxr, "hostfxr_get_runtime_delegate");
    get_function_pointer_fn get_function_pointer;
    void (*execute)(void);
    if (!get_delegate || get_delegate(NULL, hdt_get_function_pointer, (void **)&get_function_pointer))
        fail("no get_function_pointer delegate");
    if (get_function_pointer("dllexport_issue.ExportedFunctions, dllexport_issue", "Execute",
                             "System.Action, System.Private.CoreLib", NULL, NULL, (void **)&execute))
        fail("dllexport_issue.ExportedFunctions.Execute not found");
    execute();
}
