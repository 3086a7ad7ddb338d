/*
 * Stand-in for the Windows shell32.dll call SHGetFolderPath, built into libshell32.so and mapped
 * onto shell32.dll by the dllmap of the programs that call it. It answers the folder
 * CSIDL_COMMON_APPDATA (Windows' C:\ProgramData) with the environment variable ProgramData, as
 * Windows names it, or with /usr/share, Mono's common application-data folder, when that is not
 * set. Any other folder is refused with E_INVALIDARG.
 */
#include <stdlib.h>
#include "utf16.h"

#define CSIDL_COMMON_APPDATA 0x23
#define CSIDL_FOLDER_MASK 0xFF
#define MAX_PATH 260
#define S_OK 0
#define E_INVALIDARG ((int32_t)0x80070057)

int32_t SHGetFolderPath(void *hwndOwner, int32_t nFolder, void *hToken, uint32_t dwFlags, uint16_t *pszPath)
{
    const char *folder;

    if (pszPath == NULL || (nFolder & CSIDL_FOLDER_MASK) != CSIDL_COMMON_APPDATA)
        return E_INVALIDARG;
    folder = getenv("ProgramData");
    if (folder == NULL || *folder == 0)
        folder = "/usr/share";
    utf8_to_utf16(folder, pszPath, MAX_PATH);
    return S_OK;
}
