/* Stand-in for the two Windows kernel32 calls Form1 makes (GetPrivateProfileString and
   WritePrivateProfileString), for Mono on Linux: a plain INI file, section and key names matched
   without regard to case, backslashes in the path taken as '/'. Built by src/X8Pro.csproj into
   libkernel32.so beside X8Pro.exe. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define MAXLINES 1024
#define LINESIZE 1024

static void unixpath(const char *in, char *out)
{
    size_t i;
    for (i = 0; in[i] && i < LINESIZE - 1; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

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

/* Reads the file into lines; returns the count, -1 when the file can't be read. */
static int readlines(const char *file, char lines[][LINESIZE])
{
    char path[LINESIZE];
    FILE *f;
    int n = 0;
    unixpath(file, path);
    if (!(f = fopen(path, "r")))
        return -1;
    while (n < MAXLINES && fgets(lines[n], LINESIZE, f))
    {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

/* Is this line "[section]"? */
static int issection(const char *line, const char *section)
{
    char copy[LINESIZE], *s;
    strcpy(copy, line);
    s = trim(copy);
    if (*s != '[' || s[strlen(s) - 1] != ']')
        return 0;
    s[strlen(s) - 1] = 0;
    return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* The value of "key=value" when the line holds that key, else NULL; uses copy. */
static char *keyvalue(const char *line, const char *key, char *copy)
{
    char *eq;
    strcpy(copy, line);
    if (!(eq = strchr(copy, '=')))
        return NULL;
    *eq = 0;
    return strcasecmp(trim(copy), key) == 0 ? trim(eq + 1) : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
    static char lines[MAXLINES][LINESIZE];
    char copy[LINESIZE], *found = NULL;
    const char *value = def ? def : "";
    int n = readlines(file, lines), i, insection = 0, len;
    for (i = 0; i < n && !found; i++)
    {
        if (issection(lines[i], NULL))
            insection = issection(lines[i], section);
        else if (insection && (found = keyvalue(lines[i], key, copy)))
            value = found;
    }
    if (size <= 0)
        return 0;
    len = strlen(value);
    if (len > size - 1)
        len = size - 1;
    memcpy(buffer, value, len);
    buffer[len] = 0;
    return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    static char lines[MAXLINES][LINESIZE];
    char copy[LINESIZE], path[LINESIZE];
    int n = readlines(file, lines), i, insection = 0, at = -1, replace = 0;
    FILE *f;
    if (n < 0)
        n = 0;
    for (i = 0; i < n && !replace; i++)
    {
        if (issection(lines[i], NULL))
            insection = issection(lines[i], section);
        if (insection && !issection(lines[i], NULL) && keyvalue(lines[i], key, copy))
            at = i, replace = 1;
        else if (insection && lines[i][0])
            at = i + 1;
    }
    unixpath(file, path);
    if (!(f = fopen(path, "w")))
        return 0;
    for (i = 0; i < n; i++)
    {
        if (i == at)
            fprintf(f, "%s=%s\n", key, value);
        if (i != at || !replace)
            fprintf(f, "%s\n", lines[i]);
    }
    if (at < 0)
        fprintf(f, "[%s]\n", section);
    if (at < 0 || at == n)
        fprintf(f, "%s=%s\n", key, value);
    fclose(f);
    return 1;
}
