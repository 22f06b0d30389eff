/*
 * Stand-in for the host platform's native library EPDataImportExport.dll, which can't be had.
 * Only the functions the project calls. The active work area is the folder named by the
 * environment variable EP_WORKAREA; its EPWorkArea.ini gives Name=, Library= and Type= (0 XML,
 * 1 Oracle, 2 SQL Server), its WellList.txt the well list and WellData/ the well files.
 * Strings are UTF-16 and allocated with malloc; the runtime frees them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>

#define MAX_TEXT 65536

/* The work-area folder, absolute, without a trailing separator; "" when unset. */
static void work_area(char *out, size_t size)
{
    const char *dir = getenv("EP_WORKAREA");
    char *full = dir ? realpath(dir, NULL) : NULL;
    snprintf(out, size, "%s", full ? full : (dir ? dir : ""));
    free(full);
}

/* The value of "key=" in EPWorkArea.ini, or "". */
static void ini_value(const char *key, char *out, size_t size)
{
    char path[4096], line[1024];
    size_t len = strlen(key);
    out[0] = '\0';
    work_area(path, sizeof(path));
    strncat(path, "/EPWorkArea.ini", sizeof(path) - strlen(path) - 1);
    FILE *f = fopen(path, "r");
    if (!f)
        return;
    while (fgets(line, sizeof(line), f)) {
        if (strncmp(line, key, len) == 0 && line[len] == '=') {
            line[strcspn(line, "\r\n")] = '\0';
            snprintf(out, size, "%s", line + len + 1);
            break;
        }
    }
    fclose(f);
}

/* UTF-8 to a malloc'ed UTF-16 string. */
static char16_t *to_utf16(const char *s)
{
    size_t n = strlen(s), j = 0;
    char16_t *w = malloc((n + 1) * sizeof(char16_t));
    for (size_t i = 0; i < n;) {
        unsigned char c = (unsigned char)s[i];
        unsigned int cp;
        int extra;
        if (c < 0x80) { cp = c; extra = 0; }
        else if ((c & 0xE0) == 0xC0) { cp = c & 0x1F; extra = 1; }
        else if ((c & 0xF0) == 0xE0) { cp = c & 0x0F; extra = 2; }
        else { cp = c & 0x07; extra = 3; }
        i++;
        for (int k = 0; k < extra && i < n; k++, i++)
            cp = (cp << 6) | ((unsigned char)s[i] & 0x3F);
        if (cp >= 0x10000) {
            cp -= 0x10000;
            w[j++] = (char16_t)(0xD800 + (cp >> 10));
            w[j++] = (char16_t)(0xDC00 + (cp & 0x3FF));
        } else {
            w[j++] = (char16_t)cp;
        }
    }
    w[j] = 0;
    return w;
}

int InitPlugX(void)
{
    return 1;
}

int GetWorkAreaType(void)
{
    char value[64];
    ini_value("Type", value, sizeof(value));
    return value[0] ? atoi(value) : -1;
}

/* flag 0: the work-area library's name; 1: the work area's name. */
char16_t *GetWorkAreaLibName(int flag)
{
    char value[1024];
    ini_value(flag == 0 ? "Library" : "Name", value, sizeof(value));
    return to_utf16(value);
}

/* (4, 3): the well-data folder, with a trailing separator. */
char16_t *GetActiveWorkAreaPath(int pid, int cid)
{
    char path[4096] = "";
    if (pid == 4 && cid == 3) {
        work_area(path, sizeof(path));
        strncat(path, "/WellData/", sizeof(path) - strlen(path) - 1);
    }
    return to_utf16(path);
}

/* 9: the lines of the well list, joined by CRLF. */
char16_t *GetActiveWorkAreaRes(int pid, const char16_t *para)
{
    static char text[MAX_TEXT];
    char path[4096], line[1024];
    text[0] = '\0';
    (void)para;
    if (pid == 9) {
        work_area(path, sizeof(path));
        strncat(path, "/WellList.txt", sizeof(path) - strlen(path) - 1);
        FILE *f = fopen(path, "r");
        if (f) {
            while (fgets(line, sizeof(line), f)) {
                line[strcspn(line, "\r\n")] = '\0';
                if (!line[0])
                    continue;
                if (text[0])
                    strncat(text, "\r\n", sizeof(text) - strlen(text) - 1);
                strncat(text, line, sizeof(text) - strlen(text) - 1);
            }
            fclose(f);
        }
    }
    return to_utf16(text);
}
