/*
 * Stand-in for the archive client's native library saubi32, which cannot be had here. It is not
 * the archive client: it holds no documents and reaches no server. It serves only what the
 * binding Com.Quavilin.UBI calls in its example and tests: an application object (create,
 * release, version query), and the ErrText call of every binding class, which answers with the
 * text of the last error code of the calling thread. Handles are numbers that are never handed out
 * twice, so a released handle stays invalid. Strings travel as narrow C strings; a text result
 * reports in effLng the buffer length it needs, terminator included, and fails when maxLng is
 * smaller, so that the binding retries with a buffer of that size.
 */
#include <pthread.h>
#include <stdio.h>
#include <string.h>

#define ERR_OK 0
#define ERR_OUT_OF_MEMORY 2
#define ERR_INVALID_HANDLE 5
#define ERR_INVALID_PARAMETER 6

#define MAX_OBJECTS 256
#define VERSION_TEXT "saubi32 stand-in 1.0"

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static long liveHandles[MAX_OBJECTS];
static long lastHandle = 0;
static __thread int lastError = ERR_OK;

/* Keeps the code as the calling thread's last error and returns it. */
static int result(int rc)
{
    lastError = rc;
    return rc;
}

/* Index of a live handle in the table, or -1. */
static int find(long h)
{
    for (int i = 0; h != 0 && i < MAX_OBJECTS; i++)
        if (liveHandles[i] == h)
            return i;
    return -1;
}

static int isLive(void *hObj)
{
    pthread_mutex_lock(&lock);
    int i = find((long)hObj);
    pthread_mutex_unlock(&lock);
    return i >= 0;
}

/* Copies text into a caller's buffer of maxLng characters. */
static int copyOut(const char *text, char *buf, int maxLng, int *effLng)
{
    int needed = (int)strlen(text) + 1;
    *effLng = needed;
    if (buf == NULL || maxLng < needed)
        return ERR_INVALID_PARAMETER;
    memcpy(buf, text, needed);
    return ERR_OK;
}

static const char *errorName(int rc)
{
    switch (rc) {
    case ERR_OK: return "no error";
    case ERR_OUT_OF_MEMORY: return "out of memory";
    case ERR_INVALID_HANDLE: return "invalid handle";
    case ERR_INVALID_PARAMETER: return "invalid parameter";
    default: return "failure";
    }
}

/* Answers for any handle, and keeps the last error as it is. */
static int errText(char *buf, int maxLng, int *effLng)
{
    char text[64];
    snprintf(text, sizeof text, "error %d: %s", lastError, errorName(lastError));
    return copyOut(text, buf, maxLng, effLng);
}

int UBIApp_createObject(void **hObj)
{
    pthread_mutex_lock(&lock);
    int i;
    for (i = 0; i < MAX_OBJECTS && liveHandles[i] != 0; i++)
        ;
    if (i < MAX_OBJECTS)
        liveHandles[i] = ++lastHandle;
    pthread_mutex_unlock(&lock);
    if (i == MAX_OBJECTS) {
        *hObj = NULL;
        return result(ERR_OUT_OF_MEMORY);
    }
    *hObj = (void *)liveHandles[i];
    return result(ERR_OK);
}

int UBIApp_releaseObject(void *hObj)
{
    pthread_mutex_lock(&lock);
    int i = find((long)hObj);
    if (i >= 0)
        liveHandles[i] = 0;
    pthread_mutex_unlock(&lock);
    return result(i >= 0 ? ERR_OK : ERR_INVALID_HANDLE);
}

int UBIApp_getVersion(void *hObj, char *version, int maxLng, int *effLng)
{
    *effLng = 0;
    if (!isLive(hObj))
        return result(ERR_INVALID_HANDLE);
    return result(copyOut(VERSION_TEXT, version, maxLng, effLng));
}

#define ERRTEXT(prefix) \
    int prefix##_ErrText(void *hObj, char *errText_, int maxLng, int *effLng) \
    { return errText(errText_, maxLng, effLng); }

ERRTEXT(UBIApp) ERRTEXT(UBIDoc) ERRTEXT(UBIUsr) ERRTEXT(UBIFrame) ERRTEXT(UBIGrp) ERRTEXT(UBICrs)
ERRTEXT(UBIAdWfSt) ERRTEXT(UBIStamp) ERRTEXT(UBIAdWfPr) ERRTEXT(UBIDDCFl) ERRTEXT(UBIACL)
ERRTEXT(UBILoc) ERRTEXT(UBIACLM) ERRTEXT(UBIColl) ERRTEXT(UBILink) ERRTEXT(UBIUsrInfo)
ERRTEXT(UBIWFAct) ERRTEXT(UBIServerStatus) ERRTEXT(UBISysfile)
