/* Stand-in of the optimisation engine (GeoFoto): listens on the port given as its only argument
 * and answers the add-in's messages (4-byte big-endian length + UTF-8 text). It computes nothing
 * and writes no results: it only reports progress on the data named in the config. Planning runs
 * stop at 50 % for five polls of permutations, which a CANCELA ends without ending the run. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <sys/socket.h>

static int lee_todo(int s, void *buf, size_t n)
{
    size_t l = 0;
    while (l < n) {
        ssize_t r = recv(s, (char *)buf + l, n - l, 0);
        if (r <= 0) return 0;
        l += r;
    }
    return 1;
}

/* Returns a malloc'd message, or NULL when the client is gone. */
static char *recibe(int s)
{
    unsigned char lon[4];
    if (!lee_todo(s, lon, 4)) return NULL;
    size_t n = ((size_t)lon[0] << 24) | (lon[1] << 16) | (lon[2] << 8) | lon[3];
    char *msg = malloc(n + 1);
    if (!msg || !lee_todo(s, msg, n)) { free(msg); return NULL; }
    msg[n] = 0;
    return msg;
}

static void envia(int s, const char *txt)
{
    size_t n = strlen(txt);
    unsigned char lon[4] = { n >> 24, n >> 16, n >> 8, n };
    send(s, lon, 4, MSG_NOSIGNAL);
    send(s, txt, n, MSG_NOSIGNAL);
}

/* Number of records of the shapefile's .dbf (header bytes 4-7, little endian), -1 if unreadable. */
static long cuenta_registros(const char *path_shp)
{
    char path[4096];
    unsigned char cab[8];
    size_t l = strlen(path_shp);
    if (l < 4 || l >= sizeof(path)) return -1;
    strcpy(path, path_shp);
    strcpy(path + l - 4, ".dbf");
    FILE *f = fopen(path, "rb");
    if (!f) return -1;
    size_t r = fread(cab, 1, 8, f);
    fclose(f);
    if (r < 8) return -1;
    return cab[4] | (cab[5] << 8) | (cab[6] << 16) | ((long)cab[7] << 24);
}

int main(int argc, char **argv)
{
    if (argc < 2) { fprintf(stderr, "uso: geofoto <puerto>\n"); return 1; }
    int srv = socket(AF_INET, SOCK_STREAM, 0), si = 1;
    struct sockaddr_in dir = { 0 };
    dir.sin_family = AF_INET;
    dir.sin_addr.s_addr = htonl(INADDR_ANY);
    dir.sin_port = htons(atoi(argv[1]));
    setsockopt(srv, SOL_SOCKET, SO_REUSEADDR, &si, sizeof(si));
    if (bind(srv, (struct sockaddr *)&dir, sizeof(dir)) < 0 || listen(srv, 4) < 0) {
        perror("geofoto");
        return 1;
    }

    int planif = 0, progreso = 0, fin = 0, permu = 0;
    long n_amb = -1;
    char path_data[4096] = "", txt[4200];
    for (;;) {
        int cli = accept(srv, NULL, NULL);
        if (cli < 0) continue;
        char *msg;
        while ((msg = recibe(cli)) != NULL) {
            int en_permu = progreso == 50 && permu > 0; /* fase de permutaciones de la planificación */
            if (strncmp(msg, "/CONFIG", 7) == 0) {
                /* CONFIG sectoriza; CONFIG_PLANIF y CONFIG_TODO acaban planificando */
                planif = msg[7] == '_';
                progreso = fin = 0;
                permu = planif ? 5 : 0;
                path_data[0] = 0;
                char *p = strstr(msg, "/path_data:");
                if (p) {
                    p += strlen("/path_data:");
                    char *q = strstr(p, " /");
                    size_t l = q ? (size_t)(q - p) : strlen(p);
                    if (l >= sizeof(path_data)) l = sizeof(path_data) - 1;
                    memcpy(path_data, p, l);
                    path_data[l] = 0;
                }
                n_amb = cuenta_registros(path_data);
                envia(cli, "CONFIG_OK");
            } else if (strcmp(msg, "PROGRESO") == 0) {
                if (en_permu) permu--;
                else if (progreso < 100) progreso += 25;
                snprintf(txt, sizeof(txt), "%d", progreso);
                envia(cli, txt);
            } else if (strcmp(msg, "TAREA") == 0) {
                if (n_amb < 0) {
                    snprintf(txt, sizeof(txt), "FIN_NOK No se puede leer %s", path_data);
                    fin = 1;
                } else if (progreso >= 100) {
                    snprintf(txt, sizeof(txt), "%s %ld ámbitos procesados",
                             planif ? "PLANIF_FIN" : "SECTORES_FIN", n_amb);
                    fin = 1;
                } else if (en_permu)
                    snprintf(txt, sizeof(txt), "Calculando permutaciones de %ld ámbitos", n_amb);
                else
                    snprintf(txt, sizeof(txt), "Procesando %ld ámbitos", n_amb);
                envia(cli, txt);
            } else if (strcmp(msg, "CANCELA") == 0) {
                if (en_permu) permu = 0;
                else fin = 1;
                envia(cli, "CANCELA_OK");
            } else
                envia(cli, "0");
            free(msg);
        }
        close(cli);
        if (fin) break;
    }
    close(srv);
    return 0;
}
