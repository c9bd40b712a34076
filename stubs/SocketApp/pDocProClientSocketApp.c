/* Stand-in for pDocProClientSocketApp.exe, the client's socket service, which is not in this
   project. It reads "Port Number" from the install key (HKLM Software\pDoc Pro Client) in Mono's
   registry files and listens on 127.0.0.1 at that port until it is killed, closing each connection.
   It is a native program so that Process.GetProcessesByName finds it under its own name. */
#include <netinet/in.h>
#include <arpa/inet.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

static int read_port(void)
{
    const char *store = getenv("MONO_REGISTRY_PATH");
    char path[4096], values[65536];
    snprintf(path, sizeof path, "%s/LocalMachine/software/pdoc pro client/values.xml", store ? store : "/etc/mono/registry");
    FILE *file = fopen(path, "r");
    if (file == NULL)
        return 0;
    size_t length = fread(values, 1, sizeof values - 1, file);
    fclose(file);
    values[length] = '\0';
    char *value = strstr(values, "name=\"Port Number\"");
    if (value == NULL || (value = strchr(value, '>')) == NULL)
        return 0;
    return atoi(value + 1);
}

int main(void)
{
    int port = read_port();
    if (port <= 0 || port > 65535) {
        fprintf(stderr, "pDocProClientSocketApp: no Port Number in the install key\n");
        return 1;
    }
    int listener = socket(AF_INET, SOCK_STREAM, 0), yes = 1;
    struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(port) };
    address.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    setsockopt(listener, SOL_SOCKET, SO_REUSEADDR, &yes, sizeof yes);
    if (bind(listener, (struct sockaddr *)&address, sizeof address) != 0 || listen(listener, 5) != 0) {
        perror("pDocProClientSocketApp");
        return 1;
    }
    for (;;) {
        int connection = accept(listener, NULL, NULL);
        if (connection >= 0)
            close(connection);
    }
}
