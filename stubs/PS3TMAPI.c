/* A stand-in for the native PS3 Target Manager library (PS3TMAPI), the Target Manager behind it
 * and the dev kits that it drives, none of which can be had here. It builds into libPS3TMAPI.so
 * and exports only the SNPS3 functions that the library's jobs call, with Module1's signatures.
 *
 * SNPS3InitTargetComms reads the targets from tmapi-targets.txt in the current directory: one
 * target a line, nine tab-separated fields: name, type, type description, info, home dir,
 * file-serve dir, boot, IP, port. SNPS3SaveSettings writes the current list back. Each target
 * keeps its own connection and power; the IP addresses are data only, nothing connects to them.
 * Handles are never reused, so a deleted target's handle stays bad after a new init. */
#define _DEFAULT_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SETTINGS "tmapi-targets.txt"

/* The result codes, as Module1.ToResult maps them. */
enum
{
    SN_S_OK = 0,
    SN_S_NO_MSG = 3,
    SN_E_BAD_TARGET = -3,
    SN_E_NOT_CONNECTED = -4,
    SN_E_BAD_UNIT = -11,
    SN_E_DLL_NOT_INITIALISED = -15,
    SN_E_BAD_PARAM = -21,
    SN_E_BAD_ALIGN = -28,
    SN_E_FILE_ERROR = -29,
    SN_E_PROTOCOL_ALREADY_REGISTERED = -37
};

enum { UNIT_PPU, UNIT_SPU, UNIT_SPURAW };

enum { EVENT_TARGET = 101, TARGET_EVENT_POWER_STATUS_CHANGE = 11 };

enum { INFO_NAME = 2, INFO_INFO = 4, INFO_HOMEDIR = 8, INFO_FILESERVEDIR = 16, INFO_BOOT = 32 };

/* Laid out as Module1 declares SNPS3TargetInfo, TMAPI_TARGET_TYPE and TMAPI_TCPIP_CONNECT_PROP. */
typedef struct
{
    unsigned int flags;
    int handle;
    const char *name, *type, *info, *home_dir, *file_serve_dir;
    unsigned long long boot;
} target_info_t;

typedef struct
{
    char type[64];
    char description[256];
} target_type_t;

typedef struct
{
    char ip[256];
    unsigned int port;
} connection_t;

typedef struct
{
    unsigned int protocol, port;
} protocol_t;

typedef void (*event_callback_t)(int, unsigned int, unsigned int, int, unsigned int, unsigned char *, void *);
typedef void (*data_callback_t)(int, unsigned char *, unsigned int, void *);

typedef struct
{
    int handle;
    char *line; /* the settings line, split in place into the fields below */
    char *name, *type, *description, *info, *home_dir, *file_serve_dir, *ip;
    unsigned long long boot;
    unsigned int port;
    int connected, power;
    event_callback_t on_event; /* NULL: no handler */
    void *event_user;
    protocol_t protocol; /* one custom protocol a target, registered while on_data is set */
    data_callback_t on_data;
    void *data_user;
} target_t;

/* What SNPS3Kick delivers, in the order it was queued. */
typedef struct message
{
    struct message *next;
    int handle, is_event;
    unsigned int length;
    unsigned char data[];
} message_t;

static int initialised;
static int next_handle = 1;
static target_t *targets;
static int count;
static message_t *queue_head, **queue_tail = &queue_head;

static int lookup(int handle, target_t **t, int needs_connection)
{
    if (!initialised)
        return SN_E_DLL_NOT_INITIALISED;
    for (*t = targets; *t < targets + count; ++*t)
        if ((*t)->handle == handle)
            return needs_connection && !(*t)->connected ? SN_E_NOT_CONNECTED : SN_S_OK;
    return SN_E_BAD_TARGET;
}

static int check(int handle, int needs_connection)
{
    target_t *t;
    return lookup(handle, &t, needs_connection);
}

static void post(int handle, int is_event, const void *data, unsigned int length)
{
    message_t *m = malloc(sizeof *m + length);
    m->next = NULL;
    m->handle = handle;
    m->is_event = is_event;
    m->length = length;
    memcpy(m->data, data, length);
    *queue_tail = m;
    queue_tail = &m->next;
}

static message_t *pop(void)
{
    message_t *m = queue_head;
    if (m && !(queue_head = m->next))
        queue_tail = &queue_head;
    return m;
}

static char *field(char **rest)
{
    char *f = strsep(rest, "\t");
    return f ? f : "";
}

int SNPS3CloseTargetComms(void)
{
    message_t *m;
    if (!initialised)
        return SN_E_DLL_NOT_INITIALISED;
    while ((m = pop()))
        free(m);
    while (count)
        free(targets[--count].line);
    initialised = 0;
    return SN_S_OK;
}

int SNPS3Exit(void)
{
    return SNPS3CloseTargetComms();
}

int SNPS3InitTargetComms(void)
{
    char buffer[4096];
    FILE *f = fopen(SETTINGS, "r");
    if (!f)
        return SN_E_FILE_ERROR;
    if (initialised)
        SNPS3CloseTargetComms();
    while (fgets(buffer, sizeof buffer, f))
    {
        target_t *t;
        char *rest;
        buffer[strcspn(buffer, "\r\n")] = '\0';
        if (!*buffer)
            continue;
        targets = realloc(targets, (count + 1) * sizeof *targets);
        t = memset(&targets[count++], 0, sizeof *targets);
        t->handle = next_handle++;
        rest = t->line = strdup(buffer);
        t->name = field(&rest);
        t->type = field(&rest);
        t->description = field(&rest);
        t->info = field(&rest);
        t->home_dir = field(&rest);
        t->file_serve_dir = field(&rest);
        t->boot = strtoull(field(&rest), NULL, 0);
        t->ip = field(&rest);
        t->port = strtoul(field(&rest), NULL, 0);
    }
    fclose(f);
    initialised = 1;
    return SN_S_OK;
}

int SNPS3SaveSettings(void)
{
    FILE *f;
    target_t *t;
    if (!initialised)
        return SN_E_DLL_NOT_INITIALISED;
    if (!(f = fopen(SETTINGS, "w")))
        return SN_E_FILE_ERROR;
    for (t = targets; t < targets + count; t++)
        fprintf(f, "%s\t%s\t%s\t%s\t%s\t%s\t%llu\t%s\t%u\n", t->name, t->type, t->description,
                t->info, t->home_dir, t->file_serve_dir, t->boot, t->ip, t->port);
    return fclose(f) ? SN_E_FILE_ERROR : SN_S_OK;
}

/* Calls the callback once a target, in the settings' order, while it answers non-zero. */
int SNPS3EnumerateTargets(int (*callback)(int))
{
    int i;
    if (!initialised)
        return SN_E_DLL_NOT_INITIALISED;
    for (i = 0; i < count && callback(targets[i].handle); i++)
        ;
    return SN_S_OK;
}

int SNPS3DeleteTarget(int handle)
{
    target_t *t;
    int res = lookup(handle, &t, 0);
    if (res != SN_S_OK)
        return res;
    free(t->line);
    memmove(t, t + 1, (targets + --count - t) * sizeof *t);
    return SN_S_OK;
}

/* The type always; the other fields that the flags ask for. */
int SNPS3GetTargetInfo(target_info_t *info)
{
    target_t *t;
    int res = lookup(info->handle, &t, 0);
    if (res != SN_S_OK)
        return res;
    info->type = t->type;
    if (info->flags & INFO_NAME)
        info->name = t->name;
    if (info->flags & INFO_INFO)
        info->info = t->info;
    if (info->flags & INFO_HOMEDIR)
        info->home_dir = t->home_dir;
    if (info->flags & INFO_FILESERVEDIR)
        info->file_serve_dir = t->file_serve_dir;
    if (info->flags & INFO_BOOT)
        info->boot = t->boot;
    return SN_S_OK;
}

int SNPS3GetConnectionInfo(int handle, connection_t *connection)
{
    target_t *t;
    int res = lookup(handle, &t, 0);
    if (res == SN_S_OK)
    {
        snprintf(connection->ip, sizeof connection->ip, "%s", t->ip);
        connection->port = t->port;
    }
    return res;
}

/* The targets' types, each once. Without a list, *size tells how many; with one, it holds the
 * list's length in, and the number written out. */
int SNPS3ListTargetTypes(unsigned int *size, target_type_t *types)
{
    unsigned int n = 0;
    target_t *t, *first;
    if (!initialised)
        return SN_E_DLL_NOT_INITIALISED;
    for (t = targets; t < targets + count; t++)
    {
        for (first = targets; strcmp(first->type, t->type); first++)
            ;
        if (first < t)
            continue;
        if (types)
        {
            if (n == *size)
                break;
            snprintf(types[n].type, sizeof types[n].type, "%s", t->type);
            snprintf(types[n].description, sizeof types[n].description, "%s", t->description);
        }
        n++;
    }
    *size = n;
    return SN_S_OK;
}

static int set_connection(int handle, int needs_connection, int connected)
{
    target_t *t;
    int res = lookup(handle, &t, needs_connection);
    if (res == SN_S_OK)
        t->connected = connected;
    return res;
}

int SNPS3Connect(int handle, const char *application)
{
    return set_connection(handle, 0, 1);
}

int SNPS3Disconnect(int handle)
{
    return set_connection(handle, 1, 0);
}

int SNPS3ForceDisconnect(int handle)
{
    return set_connection(handle, 0, 0);
}

/* A change queues a TARGET event for the target's handler: the event's number, then the new state. */
static int set_power(int handle, int power)
{
    target_t *t;
    unsigned int event[2] = { TARGET_EVENT_POWER_STATUS_CHANGE, power };
    int res = lookup(handle, &t, 0);
    if (res != SN_S_OK)
        return res;
    if (t->power != power && t->on_event)
        post(handle, 1, event, sizeof event);
    t->power = power;
    return SN_S_OK;
}

int SNPS3PowerOn(int handle)
{
    return set_power(handle, 1);
}

/* Forced or not, the target goes off. */
int SNPS3PowerOff(int handle, unsigned int force)
{
    return set_power(handle, 0);
}

int SNPS3GetPowerStatus(int handle, int *status)
{
    target_t *t;
    int res = lookup(handle, &t, 0);
    if (res == SN_S_OK)
        *status = t->power;
    return res;
}

/* No breakpoint is ever set here: clearing one checks the target, the unit and the address. */
int SNPS3ClearBreakPoint(int handle, unsigned int unit, unsigned int process, unsigned long long thread,
                         unsigned long long address)
{
    target_t *t;
    int res = lookup(handle, &t, 1);
    if (res != SN_S_OK)
        return res;
    if (unit > UNIT_SPURAW)
        return SN_E_BAD_UNIT;
    return address % 4 ? SN_E_BAD_ALIGN : SN_S_OK;
}

int SNPS3ClearSPULoopPoint(int handle, unsigned int process, unsigned long long thread, unsigned int address,
                           int current_pc)
{
    target_t *t;
    int res = lookup(handle, &t, 1);
    return res == SN_S_OK && !current_pc && address % 4 ? SN_E_BAD_ALIGN : res;
}

/* No transfer runs here, and the switches are not read back: these need only a connected target. */
int SNPS3CancelFileTransfer(int handle, unsigned int transfer)
{
    return check(handle, 1);
}

int SNPS3EnableVRAMCapture(int handle)
{
    return check(handle, 1);
}

int SNPS3FootswitchControl(int handle, unsigned int enabled)
{
    return check(handle, 1);
}

int SNPS3RegisterTargetEventHandler(int handle, event_callback_t callback, void *user)
{
    target_t *t;
    int res = lookup(handle, &t, 0);
    if (res == SN_S_OK)
    {
        t->on_event = callback;
        t->event_user = user;
    }
    return res;
}

int SNPS3CancelTargetEvents(int handle)
{
    return SNPS3RegisterTargetEventHandler(handle, NULL, NULL);
}

/* No TTY or FTP stream runs here: these check the target. */
int SNPS3CancelTTYEvents(int handle, unsigned int stream)
{
    return check(handle, 0);
}

int SNPS3CancelFTPEvents(int handle)
{
    return check(handle, 0);
}

int SNPS3ClearTTYCache(int handle)
{
    return check(handle, 0);
}

int SNPS3RegisterCustomProtocol(int handle, unsigned int protocol, unsigned int port, unsigned int priority,
                                protocol_t *registered, data_callback_t callback, void *user)
{
    target_t *t;
    int res = lookup(handle, &t, 0);
    if (res != SN_S_OK)
        return res;
    if (t->on_data)
        return SN_E_PROTOCOL_ALREADY_REGISTERED;
    registered->protocol = t->protocol.protocol = protocol;
    registered->port = t->protocol.port = port;
    t->on_data = callback;
    t->data_user = user;
    return SN_S_OK;
}

static int find_protocol(int handle, const protocol_t *protocol, target_t **t, int needs_connection)
{
    int res = lookup(handle, t, needs_connection);
    if (res == SN_S_OK && (!(*t)->on_data || (*t)->protocol.protocol != protocol->protocol
                           || (*t)->protocol.port != protocol->port))
        return SN_E_BAD_PARAM;
    return res;
}

int SNPS3UnRegisterCustomProtocol(int handle, protocol_t *protocol)
{
    target_t *t;
    int res = find_protocol(handle, protocol, &t, 0);
    if (res == SN_S_OK)
        t->on_data = NULL;
    return res;
}

/* The target echoes back what it is sent. */
int SNPS3SendCustomProtocolData(int handle, protocol_t *protocol, unsigned char *data, unsigned int length)
{
    target_t *t;
    int res = find_protocol(handle, protocol, &t, 1);
    if (res == SN_S_OK)
        post(handle, 0, data, length);
    return res;
}

/* Delivers what is queued through the handlers registered now; S_NO_MSG when none is reached. */
int SNPS3Kick(void)
{
    message_t *m;
    target_t *t;
    int res = SN_S_NO_MSG;
    if (!initialised)
        return SN_E_DLL_NOT_INITIALISED;
    while ((m = pop()))
    {
        if (lookup(m->handle, &t, 0) == SN_S_OK && (m->is_event ? t->on_event != NULL : t->on_data != NULL))
        {
            if (m->is_event)
                t->on_event(m->handle, EVENT_TARGET, 0, SN_S_OK, m->length, m->data, t->event_user);
            else
                t->on_data(m->handle, m->data, m->length, t->data_user);
            res = SN_S_OK;
        }
        free(m);
    }
    return res;
}
