/* Stands in for shell32.dll's SHGetFileInfo: no shell icons here, so it answers as Windows does when it has nothing to give. */
#include <stdint.h>
#include <string.h>

uintptr_t SHGetFileInfo(const char *path, uint32_t attributes, void *info, uint32_t size, uint32_t flags)
{
    if (info != NULL)
        memset(info, 0, size);
    return 0;
}
