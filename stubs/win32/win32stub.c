/*
 * Stands in for the Windows DLLs the program calls (winmm.dll, kernel32.dll) when it runs
 * under Mono on Linux; App.config maps them here with <dllmap>.
 *   mciSendString    - stands in for the sound device: plays nothing, reports each command
 *                      on stderr and answers 0 (success).
 *   GetShortPathName - there are no 8.3 names here: copies the path as it is.
 *   GetSystemTime    - fills the current UTC time into the Win32 SYSTEMTIME layout.
 * The program's DllImports use CharSet Ansi/Auto, which Mono on Linux passes as UTF-8 and
 * looks up by the plain name, then with the A suffix: both are exported.
 * Built by MusicTalent.csproj (target BuildWin32Stub) with gcc into libwin32stub.so.
 */
#include <stdio.h>
#include <string.h>
#include <stdint.h>
#include <time.h>
#include <sys/time.h>

typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

int mciSendStringA(const char *cmd, char *ret, unsigned int ret_len, void *hwnd)
{
    fprintf(stderr, "mciSendString: %s\n", cmd);
    fflush(stderr);
    if (ret && ret_len > 0) ret[0] = 0;
    return 0;
}

int mciSendString(const char *cmd, char *ret, unsigned int ret_len, void *hwnd)
{
    return mciSendStringA(cmd, ret, ret_len, hwnd);
}


/* Returns the characters copied, or the buffer size needed (with the ending 0) when it is too small. */
unsigned int GetShortPathNameA(const char *path, char *out, unsigned int out_len)
{
    size_t n = strlen(path);
    if (n + 1 > out_len) return (unsigned int)(n + 1);
    memcpy(out, path, n + 1);
    return (unsigned int)n;
}

unsigned int GetShortPathName(const char *path, char *out, unsigned int out_len)
{
    return GetShortPathNameA(path, out, out_len);
}


void GetSystemTime(SYSTEMTIME *st)
{
    struct timeval tv;
    struct tm t;
    gettimeofday(&tv, NULL);
    gmtime_r(&tv.tv_sec, &t);
    st->wYear = (uint16_t)(t.tm_year + 1900);
    st->wMonth = (uint16_t)(t.tm_mon + 1);
    st->wDayOfWeek = (uint16_t)t.tm_wday;
    st->wDay = (uint16_t)t.tm_mday;
    st->wHour = (uint16_t)t.tm_hour;
    st->wMinute = (uint16_t)t.tm_min;
    st->wSecond = (uint16_t)t.tm_sec;
    st->wMilliseconds = (uint16_t)(tv.tv_usec / 1000);
}
