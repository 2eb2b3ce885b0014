/* Stand-in for the Microsoft Text Driver (*.txt; *.csv), the Windows ODBC driver the Text/CSV provider (035) connects
   through (not to be had here): an ODBC driver for unixODBC that hands every call on to the SQLite ODBC driver
   (Debian package libsqliteodbc), except SQLDriverConnect. That one reads the connect string the provider builds
   (Dbq=<folder>;Extensions=csv,tab,txt), loads each such file of the folder into a table of a new SQLite database
   (named as the text driver lists them: people.csv -> people#csv), as the folder's Schema.ini says (Format=
   CSVDelimited|TabDelimited|Delimited(x), ColNameHeader=True|False; without a section: comma, header row), and
   connects the SQLite driver to it. A column holding only whole numbers is INTEGER, only numbers REAL, else TEXT;
   without a header row the columns are F1, F2, ... The files are read at connect (a snapshot); the data is read-only.
   Built by build-text-driver.sh (gcc, libsqlite3-dev, unixodbc-dev), linked against libsqlite3odbc.so so that the
   driver manager finds the other calls there. */
#include <dirent.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sqlite3.h>
#include <sql.h>
#include <sqlext.h>

#ifndef SQLITE_ODBC_DRIVER
#define SQLITE_ODBC_DRIVER "libsqlite3odbc.so"
#endif

/* The value of key in a connect string "k1=v1;k2=v2" (case-insensitive key, optional {braces}); NULL when absent. */
static char *conn_value(const char *conn, const char *key)
{
    size_t klen = strlen(key);
    const char *p = conn;
    while (p && *p) {
        while (*p == ';' || *p == ' ') p++;
        const char *eq = strchr(p, '=');
        if (!eq) break;
        const char *v = eq + 1, *end;
        if (*v == '{') { v++; end = strchr(v, '}'); } else end = strchr(v, ';');
        if (!end) end = v + strlen(v);
        if ((size_t)(eq - p) == klen && strncasecmp(p, key, klen) == 0) return strndup(v, end - v);
        p = *end == '}' ? end + 1 : end;
    }
    return NULL;
}

/* Reads the file's section of the folder's Schema.ini: the field separator and whether the first row names the columns. */
static void schema_of(const char *dir, const char *file, char *sep, int *header)
{
    char path[4096], line[1024], section[512];
    int in = 0;
    *sep = ','; *header = 1;
    snprintf(path, sizeof path, "%s/Schema.ini", dir);
    snprintf(section, sizeof section, "[%s]", file);
    FILE *f = fopen(path, "r");
    if (!f) return;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '[') { in = strcasecmp(line, section) == 0; continue; }
        if (!in) continue;
        if (strcasecmp(line, "Format=TabDelimited") == 0) *sep = '\t';
        else if (strcasecmp(line, "Format=CSVDelimited") == 0) *sep = ',';
        else if (strncasecmp(line, "Format=Delimited(", 17) == 0 && line[17] && line[17] != ')') *sep = line[17];
        else if (strcasecmp(line, "ColNameHeader=False") == 0) *header = 0;
        else if (strcasecmp(line, "ColNameHeader=True") == 0) *header = 1;
    }
    fclose(f);
}

/* One record of a delimited file ("..." quotes, "" inside them): fields malloc'ed into *fields; count, or -1 at the end. */
static int read_record(FILE *f, char sep, char ***fields)
{
    int c = fgetc(f), n = 0, cap = 8, quoted = 0;
    size_t len = 0, bcap = 64;
    char *buf;
    if (c == EOF) return -1;
    *fields = malloc(cap * sizeof(char *));
    buf = malloc(bcap);
    for (;; c = fgetc(f)) {
        if (quoted) {
            if (c == EOF) quoted = 0;
            else if (c == '"') { int d = fgetc(f); if (d == '"') { buf[len++] = '"'; } else { quoted = 0; ungetc(d, f); } }
            else buf[len++] = (char)c;
        } else if (c == '"' && len == 0) { quoted = 1; continue; }
        else if (c == sep || c == '\n' || c == EOF) {
            if (len && buf[len - 1] == '\r' && c != sep) len--;
            buf[len] = 0;
            if (n == cap) *fields = realloc(*fields, (cap *= 2) * sizeof(char *));
            (*fields)[n++] = strdup(buf);
            len = 0;
            if (c != sep) { free(buf); return n; }
            continue;
        } else buf[len++] = (char)c;
        if (len + 2 >= bcap) buf = realloc(buf, bcap *= 2);
    }
}

static void free_record(char **fields, int n) { for (int i = 0; i < n; i++) free(fields[i]); free(fields); }

/* 0 text, 1 whole number, 2 number: what the value allows. */
static int kind_of(const char *v)
{
    char *end;
    if (!*v) return 1;
    strtoll(v, &end, 10);
    if (!*end) return 1;
    strtod(v, &end);
    return *end ? 0 : 2;
}

/* Loads one file into table "<name>#<ext>" of db. */
static int load_file(sqlite3 *db, const char *dir, const char *file)
{
    char path[4096], sep, **rec;
    int header, n, cols = 0, named = 0, header_fields = 0, *kinds = NULL;
    char **names = NULL;
    snprintf(path, sizeof path, "%s/%s", dir, file);
    schema_of(dir, file, &sep, &header);
    FILE *f = fopen(path, "rb");
    if (!f) return -1;
    /* first pass: the columns and their kinds */
    if (header && (n = read_record(f, sep, &rec)) > 0) { names = rec; header_fields = n; cols = named = n > 1024 ? 1024 : n; }
    kinds = calloc(1024, sizeof(int));
    for (int i = 0; i < 1024; i++) kinds[i] = 1;
    while ((n = read_record(f, sep, &rec)) >= 0) {
        int m = n > 1024 ? 1024 : n;
        if (m > cols) cols = m;
        for (int i = 0; i < m; i++) { int k = kind_of(rec[i]); if (k == 0) kinds[i] = 0; else if (k == 2 && kinds[i] == 1) kinds[i] = 2; }
        free_record(rec, n);
    }
    char *table = strdup(file), *dot = strrchr(table, '.');
    if (dot) *dot = '#';
    sqlite3_str *ddl = sqlite3_str_new(db), *ins = sqlite3_str_new(db);
    sqlite3_str_appendf(ddl, "CREATE TABLE \"%w\" (", table);
    sqlite3_str_appendf(ins, "INSERT INTO \"%w\" VALUES (", table);
    for (int i = 0; i < cols; i++) {
        char fallback[16];
        snprintf(fallback, sizeof fallback, "F%d", i + 1);
        const char *name = i < named && *names[i] ? names[i] : fallback;
        sqlite3_str_appendf(ddl, "%s\"%w\" %s", i ? ", " : "", name, kinds[i] == 1 ? "INTEGER" : kinds[i] == 2 ? "REAL" : "TEXT");
        sqlite3_str_appendf(ins, "%s?", i ? ", " : "");
    }
    sqlite3_str_appendall(ddl, ")");
    sqlite3_str_appendall(ins, ")");
    char *ddl_sql = sqlite3_str_finish(ddl), *ins_sql = sqlite3_str_finish(ins);
    int rc = cols > 0 ? sqlite3_exec(db, ddl_sql, NULL, NULL, NULL) : SQLITE_OK;
    sqlite3_stmt *st = NULL;
    if (rc == SQLITE_OK && cols > 0 && sqlite3_prepare_v2(db, ins_sql, -1, &st, NULL) == SQLITE_OK) {
        /* second pass: the rows */
        rewind(f);
        if (header && (n = read_record(f, sep, &rec)) >= 0) free_record(rec, n);
        while ((n = read_record(f, sep, &rec)) >= 0) {
            if (!(n == 1 && !*rec[0])) {
                for (int i = 0; i < cols; i++) {
                    if (i < n && *rec[i]) sqlite3_bind_text(st, i + 1, rec[i], -1, SQLITE_TRANSIENT);
                    else sqlite3_bind_null(st, i + 1);
                }
                sqlite3_step(st);
                sqlite3_reset(st);
            }
            free_record(rec, n);
        }
        sqlite3_finalize(st);
    }
    if (names) free_record(names, header_fields);
    sqlite3_free(ddl_sql); sqlite3_free(ins_sql); free(table); free(kinds);
    fclose(f);
    return rc == SQLITE_OK ? 0 : -1;
}

/* Makes a SQLite database in the temporary folder from the folder's files with the listed extensions; its path in out. */
static int load_folder(const char *dir, const char *extensions, char *out, size_t outlen)
{
    const char *tmp = getenv("TMPDIR");
    snprintf(out, outlen, "%s/textodbc-XXXXXX", tmp && *tmp ? tmp : "/tmp");
    int fd = mkstemp(out);
    if (fd < 0) return -1;
    close(fd);
    sqlite3 *db;
    if (sqlite3_open(out, &db) != SQLITE_OK) { sqlite3_close(db); unlink(out); return -1; }
    sqlite3_exec(db, "BEGIN", NULL, NULL, NULL);
    DIR *d = opendir(dir);
    struct dirent *e;
    while (d && (e = readdir(d))) {
        const char *ext = strrchr(e->d_name, '.');
        if (!ext || e->d_name[0] == '.') continue;
        char list[512];
        snprintf(list, sizeof list, "%s", extensions ? extensions : "txt,csv,tab,asc");
        char *rest;
        for (char *t = strtok_r(list, ",", &rest); t; t = strtok_r(NULL, ",", &rest))
            if (strcasecmp(t, ext + 1) == 0) { load_file(db, dir, e->d_name); break; }
    }
    if (d) closedir(d);
    sqlite3_exec(db, "COMMIT", NULL, NULL, NULL);
    sqlite3_close(db);
    if (!d) unlink(out);
    return d ? 0 : -1;
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC hdbc, SQLHWND hwnd, SQLCHAR *in, SQLSMALLINT inlen, SQLCHAR *out,
                                   SQLSMALLINT outmax, SQLSMALLINT *outlen, SQLUSMALLINT completion)
{
    typedef SQLRETURN (SQL_API *connect_fn)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);
    static connect_fn sqlite_connect;
    if (!sqlite_connect) {
        void *h = dlopen(SQLITE_ODBC_DRIVER, RTLD_NOW);
        sqlite_connect = h ? (connect_fn)dlsym(h, "SQLDriverConnect") : NULL;
        if (!sqlite_connect) return SQL_ERROR;
    }
    char *conn = inlen == SQL_NTS ? strdup((char *)in) : strndup((char *)in, inlen);
    char *dir = conn_value(conn, "Dbq"), *exts = conn_value(conn, "Extensions"), db[4096], newconn[4200];
    free(conn);
    if (!dir || load_folder(dir, exts, db, sizeof db) != 0) { free(dir); free(exts); return SQL_ERROR; }
    free(dir); free(exts);
    snprintf(newconn, sizeof newconn, "Database=%s;NoCreat=1", db);
    SQLRETURN rc = sqlite_connect(hdbc, hwnd, (SQLCHAR *)newconn, SQL_NTS, out, outmax, outlen, SQL_DRIVER_NOPROMPT);
    unlink(db); /* the connection keeps the open file; nothing is left behind */
    return rc;
}
