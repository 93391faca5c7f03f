/*
 * Stand-in for Windows (user32/shell32/advapi32) for running the program under Mono on Linux:
 * the few types shared by user32.c, shell32.c and advapi32.c. Mono marshals
 * CharSet.Unicode strings as UTF-16 (WCHAR below), so the entry points here are the W forms.
 */
#ifndef WIN32_STAND_IN_H
#define WIN32_STAND_IN_H

#include <stdint.h>
#include <stdio.h>

typedef uint16_t WCHAR;
typedef int32_t BOOL;
typedef void *HANDLE;

#define STAND_IN "[win32 stand-in]"

#endif
