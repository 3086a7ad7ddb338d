/*
 * Stand-in for the Windows kernel32.dll call GetPrivateProfileString, built into libkernel32.so and
 * mapped onto kernel32.dll by the dllmap of the programs that call it. It reads one value of a
 * real INI file: section and key names match without regard to case, blanks around the value and
 * one pair of enclosing quotes are dropped, and lines starting with ';' are comments. When the
 * file, section or key is missing, the default (less trailing blanks) is returned. The result is
 * cut to nSize - 1 characters, and the return value is the number of characters written. The
 * file name's backslashes are read as slashes; its letter case must match the file's.
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include "utf16.h"

#define MAX_TEXT 4096

/* Drops blanks at both ends of s, in place; returns the new start. */
static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = 0;
    return s;
}

/* Looks up key in section of the INI file; copies its value into value and returns 1 if found. */
static int read_value(const char *file, const char *section, const char *key, char *value, size_t size)
{
    char line[MAX_TEXT];
    int inSection = 0, found = 0;
    FILE *ini = fopen(file, "r");
    if (ini == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, ini) != NULL)
    {
        char *text = trim(line), *equals;
        if (*text == '[')
        {
            char *close = strchr(text, ']');
            if (close != NULL)
                *close = 0;
            inSection = strcasecmp(trim(text + 1), section) == 0;
        }
        else if (inSection && *text != ';' && (equals = strchr(text, '=')) != NULL)
        {
            *equals = 0;
            if (strcasecmp(trim(text), key) == 0)
            {
                char *v = trim(equals + 1);
                size_t len = strlen(v);
                if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0])
                {
                    v[len - 1] = 0;
                    v++;
                }
                snprintf(value, size, "%s", v);
                found = 1;
            }
        }
    }
    fclose(ini);
    return found;
}

uint32_t GetPrivateProfileString(const uint16_t *lpAppName, const uint16_t *lpKeyName, const uint16_t *lpDefault,
                                 uint16_t *lpReturnedString, uint32_t nSize, const uint16_t *lpFileName)
{
    char section[MAX_TEXT], key[MAX_TEXT], file[MAX_TEXT], value[MAX_TEXT];

    if (lpReturnedString == NULL || nSize == 0)
        return 0;
    utf16_to_utf8(lpAppName, section, sizeof section);
    utf16_to_utf8(lpKeyName, key, sizeof key);
    utf16_to_utf8(lpFileName, file, sizeof file);
    to_unix_path(file);
    if (!read_value(file, section, key, value, sizeof value))
    {
        char *end;
        utf16_to_utf8(lpDefault, value, sizeof value);
        end = value + strlen(value);
        while (end > value && end[-1] == ' ')
            *--end = 0;
    }
    return (uint32_t)utf8_to_utf16(value, lpReturnedString, nSize);
}

/* The id of the calling thread (for the office integration's dialogs). */
#include <sys/syscall.h>
#include <unistd.h>

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}
