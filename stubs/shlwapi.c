/* Stand-in for Windows' shlwapi.dll (mapped by E1UC_DLL.dll.config): PathCompactPathEx, which
 * c2sDataQueue uses to fit the capture file name into its header. */
#include <string.h>

int PathCompactPathEx(char *out, const char *path, int max, int flags)
{
    int n = (int)strlen(path);
    if (n < max) {
        memcpy(out, path, n + 1);
        return 1;
    }
    /* cut to max - 1 characters, the last three of them "..." */
    memcpy(out, path, max - 4);
    strcpy(out + max - 4, "...");
    return 1;
}
