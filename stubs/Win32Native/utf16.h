/*
 * Converts between the UTF-16 strings that Mono hands to P/Invoke calls declared with
 * CharSet.Unicode and the UTF-8 strings of this system's C library, and turns Windows
 * backslash paths into the forward-slash paths this system opens.
 */
#ifndef WIN32NATIVE_UTF16_H
#define WIN32NATIVE_UTF16_H

#include <stddef.h>
#include <stdint.h>

/* Writes the UTF-8 form of a zero-terminated UTF-16 string into out (size bytes, terminated). */
static void utf16_to_utf8(const uint16_t *in, char *out, size_t size)
{
    size_t n = 0;
    while (in != NULL && *in != 0)
    {
        uint32_t c = *in++;
        if (c >= 0xD800 && c < 0xDC00 && *in >= 0xDC00 && *in < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*in++ - 0xDC00);
        int len = c < 0x80 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4;
        if (n + len >= size)
            break;
        if (len == 1)
            out[n++] = (char)c;
        else
        {
            out[n++] = (char)((len == 2 ? 0xC0 : len == 3 ? 0xE0 : 0xF0) | (c >> (6 * (len - 1))));
            for (int i = len - 2; i >= 0; i--)
                out[n++] = (char)(0x80 | ((c >> (6 * i)) & 0x3F));
        }
    }
    out[n] = 0;
}

/* Writes the UTF-16 form of a UTF-8 string into out (size units, terminated); returns the units written. */
static size_t utf8_to_utf16(const char *in, uint16_t *out, size_t size)
{
    size_t n = 0;
    const unsigned char *p = (const unsigned char *)in;
    while (*p != 0)
    {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more > 0)
            c &= 0x3F >> more;
        for (; more > 0 && (*p & 0xC0) == 0x80; more--)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000)
        {
            if (n + 2 >= size)
                break;
            out[n++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            out[n++] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
        }
        else
        {
            if (n + 1 >= size)
                break;
            out[n++] = (uint16_t)c;
        }
    }
    out[n] = 0;
    return n;
}

/* Turns the backslashes of a Windows path into slashes, in place. */
static void to_unix_path(char *path)
{
    for (; *path != 0; path++)
        if (*path == '\\')
            *path = '/';
}

#endif
