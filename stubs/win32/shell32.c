/*
 * Stand-in for Windows' shell32.dll, for running the program under Mono on Linux (built as
 * libshell32.dll.so beside the exe, where Mono looks for "shell32.dll"). Only the entry points
 * HLWin32 imports: an item list here is an allocated copy of the path, and opening Explorer
 * on it is reported on stderr, not done.
 */
#include <stdlib.h>
#include <string.h>
#include "win32.h"

/* Writes a UTF-16 string to stderr as UTF-8. */
static void put_wstr(const WCHAR *s)
{
    if (s == NULL) {
        fputs("(null)", stderr);
        return;
    }
    for (; *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        if (c < 0x80) {
            fputc((int)c, stderr);
        } else if (c < 0x800) {
            fputc(0xC0 | (c >> 6), stderr);
            fputc(0x80 | (c & 0x3F), stderr);
        } else if (c < 0x10000) {
            fputc(0xE0 | (c >> 12), stderr);
            fputc(0x80 | ((c >> 6) & 0x3F), stderr);
            fputc(0x80 | (c & 0x3F), stderr);
        } else {
            fputc(0xF0 | (c >> 18), stderr);
            fputc(0x80 | ((c >> 12) & 0x3F), stderr);
            fputc(0x80 | ((c >> 6) & 0x3F), stderr);
            fputc(0x80 | (c & 0x3F), stderr);
        }
    }
}

void *ILCreateFromPathW(const WCHAR *path)
{
    size_t n = 0;
    WCHAR *pidl;

    if (path == NULL) {
        return NULL;
    }
    while (path[n]) {
        n++;
    }
    pidl = malloc((n + 1) * sizeof(WCHAR));
    if (pidl != NULL) {
        memcpy(pidl, path, (n + 1) * sizeof(WCHAR));
    }
    return pidl;
}

int32_t SHOpenFolderAndSelectItems(const void *pidlFolder, uint32_t cidl, const void *apidl, uint32_t flags)
{
    fputs(STAND_IN " SHOpenFolderAndSelectItems(", stderr);
    put_wstr(pidlFolder);
    fprintf(stderr, ", cidl=%u, flags=0x%X): Explorer would open the folder with it selected; not done here\n",
            cidl, flags);
    fflush(stderr);
    return pidlFolder == NULL ? (int32_t)0x80070057 /* E_INVALIDARG */ : 0 /* S_OK */;
}

void ILFree(void *pidl)
{
    free(pidl);
}
