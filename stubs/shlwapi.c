/* Stand-in for Windows' shlwapi.dll where there is none: only PathRelativePathTo,
   the one function that Aldario.Common.NativeDLLs.SHLWAPIDLL declares.
   Built with gcc as shlwapi.dll.so beside the program that calls it. */
#include <string.h>

#define MAX_PATH 260
#define FILE_ATTRIBUTE_DIRECTORY 0x10

static int is_separator(char c)
{
    return c == '/' || c == '\\';
}

/* Splits a path into its parts; a leading separator gives an empty first part, the root. */
static int split_path(const char *path, const char *parts[], int lengths[])
{
    int count = 0;
    if (is_separator(*path))
    {
        parts[0] = path;
        lengths[count++] = 0;
    }
    while (*path && count < MAX_PATH)
    {
        while (is_separator(*path))
            path++;
        if (!*path)
            break;
        parts[count] = path;
        while (*path && !is_separator(*path))
            path++;
        lengths[count] = (int)(path - parts[count]);
        count++;
    }
    return count;
}

/* Appends a part to the result, '\' between parts; -1 once it would not fit in MAX_PATH. */
static int append_part(char *result, int length, const char *part, int partLength)
{
    if (length < 0 || length + partLength + 1 >= MAX_PATH)
        return -1;
    if (length > 0)
        result[length++] = '\\';
    memcpy(result + length, part, partLength);
    return length + partLength;
}

/* pszFrom is a directory; pszTo is one when dwAttrTo has FILE_ATTRIBUTE_DIRECTORY, else a file,
   whose name is only appended. Returns 0 and writes nothing when the paths share no first part. */
int PathRelativePathTo(char *pszPath, const char *pszFrom, int dwAttrFrom, const char *pszTo, int dwAttrTo)
{
    const char *from[MAX_PATH], *to[MAX_PATH];
    int fromLengths[MAX_PATH], toLengths[MAX_PATH];
    char result[MAX_PATH];
    int fromCount = split_path(pszFrom, from, fromLengths);
    int toCount = split_path(pszTo, to, toLengths);
    int matchCount = (dwAttrTo & FILE_ATTRIBUTE_DIRECTORY) ? toCount : toCount - 1;
    int common = 0, length = 0, i;
    (void)dwAttrFrom;

    while (common < fromCount && common < matchCount && fromLengths[common] == toLengths[common]
           && strncmp(from[common], to[common], fromLengths[common]) == 0)
        common++;
    if (common == 0)
        return 0;

    for (i = common; i < fromCount; i++)
        length = append_part(result, length, "..", 2);
    if (length == 0)
        length = append_part(result, length, ".", 1);
    for (i = common; i < toCount; i++)
        length = append_part(result, length, to[i], toLengths[i]);
    if (length < 0)
        return 0;
    result[length] = '\0';
    memcpy(pszPath, result, length + 1);
    return 1;
}
