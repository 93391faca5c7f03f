/*
 * Stand-in for Windows' advapi32.dll, for running the program under Mono on Linux (built as
 * libadvapi32.dll.so beside the exe, where Mono looks for "advapi32.dll"). Only the entry
 * points HLWin32 imports to enable the shutdown privilege; what is asked is reported on
 * stderr and grants nothing on this machine.
 */
#include "win32.h"

typedef struct {
    uint32_t LowPart;
    int32_t HighPart;
} LUID;

typedef struct {
    uint32_t PrivilegeCount;
    LUID Luid;              /* one LUID_AND_ATTRIBUTES, as HLWin32 passes it */
    uint32_t Attributes;
} TOKEN_PRIVILEGES;

/* The process's one primary token. */
static struct {
    HANDLE process;
    uint32_t access;
} process_token;

BOOL OpenProcessToken(HANDLE process, uint32_t access, HANDLE *token)
{
    if (token == NULL) {
        return 0;
    }
    process_token.process = process;
    process_token.access = access;
    *token = &process_token;
    return 1;
}

/* Windows' fixed LUIDs of the privileges the program names. */
static const struct {
    const char *name;
    uint32_t luid;
} privileges[] = {
    { "SeShutdownPrivilege", 19 },
};

BOOL LookupPrivilegeValueW(const WCHAR *system, const WCHAR *name, LUID *luid)
{
    size_t i, k;

    if (name == NULL || luid == NULL) {
        return 0;
    }
    for (i = 0; i < sizeof(privileges) / sizeof(privileges[0]); i++) {
        const char *p = privileges[i].name;
        for (k = 0; p[k] && name[k] == (WCHAR)p[k]; k++) {
        }
        if (p[k] == 0 && name[k] == 0) {
            luid->LowPart = privileges[i].luid;
            luid->HighPart = 0;
            return 1;
        }
    }
    return 0;
}

BOOL AdjustTokenPrivileges(HANDLE token, BOOL disableAll, const TOKEN_PRIVILEGES *state,
                           uint32_t bufLen, TOKEN_PRIVILEGES *previous, uint32_t *retLen)
{
    if (token != &process_token) {
        return 0;
    }
    if (state != NULL && state->PrivilegeCount > 0) {
        fprintf(stderr, STAND_IN " AdjustTokenPrivileges(luid=%u, attributes=0x%X): nothing granted on this machine\n",
                state->Luid.LowPart, state->Attributes);
        fflush(stderr);
    }
    if (retLen != NULL) {
        *retLen = 0;
    }
    return 1;
}
