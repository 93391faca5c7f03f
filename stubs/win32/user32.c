/*
 * Stand-in for Windows' user32.dll, for running the program under Mono on Linux (built as
 * libuser32.dll.so beside the exe, where Mono looks for "user32.dll"). Only the entry points
 * HLWin32 imports. There is no other Win32 window here: messages are reported on stderr and
 * go nowhere, and ExitWindowsEx never shuts this machine down.
 */
#include "win32.h"

/*
 * Same id for the same name in every process, as Windows gives: FNV-1a over the name
 * (ASCII case folded, Windows compares these names without case) into 0xC000-0xFFFF.
 */
uint32_t RegisterWindowMessageW(const WCHAR *name)
{
    uint32_t h = 2166136261u;

    if (name == NULL || *name == 0) {
        return 0;
    }
    for (; *name; name++) {
        WCHAR c = *name;
        if (c >= 'A' && c <= 'Z') {
            c = (WCHAR)(c - 'A' + 'a');
        }
        h = (h ^ (c & 0xFF)) * 16777619u;
        h = (h ^ (c >> 8)) * 16777619u;
    }
    return 0xC000 + (h % 0x4000);
}

/* lParam is a number or a pointer (WM_COPYDATA), 64 bits wide either way on x86-64. */
intptr_t SendMessageW(HANDLE hwnd, int32_t msg, int32_t wParam, uint64_t lParam)
{
    fprintf(stderr, STAND_IN " SendMessage(hwnd=%p, msg=0x%X, wParam=0x%X, lParam=0x%llX): no other window to deliver to\n",
            hwnd, (unsigned)msg, (unsigned)wParam, (unsigned long long)lParam);
    fflush(stderr);
    return 0;
}

/* No window here has a Win32 class: fails as for a handle user32 does not know. */
int32_t GetClassNameW(HANDLE hwnd, WCHAR *buf, int32_t max)
{
    if (buf != NULL && max > 0) {
        buf[0] = 0;
    }
    return 0;
}

BOOL ExitWindowsEx(uint32_t flags, uint32_t reason)
{
    const char *what = (flags & 0x2) ? "reboot" : (flags & 0x1) ? "shutdown" : (flags & 0x8) ? "power off" : "log off";

    fprintf(stderr, STAND_IN " ExitWindowsEx(flags=0x%X: %s, reason=0x%X): not done on this machine\n",
            flags, what, reason);
    fflush(stderr);
    return 0;
}
