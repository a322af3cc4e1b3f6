/*
 * Stand-in for the native G-API library (libG_Api.so). No bus interface card is present on this
 * machine, so this library simulates the cards from a plain data file (hardware.txt beside it, or
 * the file G_API_DATA names) and keeps what calls change (an IP written, a firmware flashed) for
 * as long as the process runs. The install dir is G_API_INSTALL_DIR, or ~/.g_api; the Ethernet
 * scan follows the scan mode, IP list and network adapters of bin/g_settings.xml there.
 */
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <netinet/in.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define MAX_DEVICES 32
#define MAX_INTERFACES 16
#define MAX_HANDLES 256
#define FIRST_HANDLE 0x100

enum { ERR_NONE, ERR_DATA, ERR_NOT_FOUND, ERR_HANDLE, ERR_NOT_SUPPORTED, ERR_FILE, ERR_TARGET, ERR_LICENCE, ERR_BUFFER };
enum { COMM_USB = 3, COMM_ETHERNET = 4, COMM_USB_OVER_ETHERNET = 5, COMM_SERIAL = 6 };
enum { FLAG_USB_OVER_ETHERNET = 0x2, FLAG_ETHERNET = 0x4 };
enum { HOST_ETHERNET = 18, HOST_APIX_TX = 53, HOST_APIX_RX = 54 };

typedef struct { uint8_t type, controller, number; } interface_t;

typedef struct {
    int32_t type;
    uint8_t comm, com_port;
    uint32_t serial, index, host_serial, ip, mask, gateway;
    uint16_t port;
    char firmware[512];
    float temperature[4];
    uint32_t vhdl, hardware, lvds_serial, resistors, timing[9];
    uint8_t grabber, generator, serdes, deserializer, lock, pcie[4];
    int n_interfaces;
    interface_t interfaces[MAX_INTERFACES];
} device_t;

typedef void (*progress_cb)(uint8_t percentage, const char *message);

static device_t devices[MAX_DEVICES];
static int n_devices = -1;
static uint32_t tested[3], installed[3];
static uint8_t com_ports[32];
static int n_com_ports;
static device_t *handles[MAX_HANDLES];
static char last_error[512];

static uint32_t fail(uint32_t code, const char *text)
{
    snprintf(last_error, sizeof last_error, "%s", text);
    return code;
}

static uint32_t parse_ip(const char *text)
{
    struct in_addr a;
    return inet_pton(AF_INET, text, &a) == 1 ? a.s_addr : 0;
}

static const char *data_path(void)
{
    const char *path = getenv("G_API_DATA");
    return path && *path ? path : DEFAULT_DATA;
}

static const char *install_dir(void)
{
    static char dir[512];
    const char *env = getenv("G_API_INSTALL_DIR");
    if (env && *env)
        snprintf(dir, sizeof dir, "%s", env);
    else
        snprintf(dir, sizeof dir, "%s/.g_api", getenv("HOME") ? getenv("HOME") : "/tmp");
    return dir;
}

/* Reads the data file once: "device <type> <comm> <serial> <index>" starts a device, the lines
 * after it give its details. */
static uint32_t load(void)
{
    char line[600], key[32];
    device_t *d = NULL;
    FILE *f;
    if (n_devices >= 0)
        return ERR_NONE;
    if (!(f = fopen(data_path(), "r")))
        return fail(ERR_DATA, "G-API stand-in: cannot read its hardware data file");
    n_devices = 0;
    while (fgets(line, sizeof line, f)) {
        char *rest, *p;
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%31s", key) != 1 || key[0] == '#')
            continue;
        rest = line + strspn(line, " \t") + strlen(key);
        rest += strspn(rest, " \t");
        if (!strcmp(key, "device") && n_devices < MAX_DEVICES) {
            unsigned comm;
            d = &devices[n_devices++];
            sscanf(rest, "%d %u %u %u", &d->type, &comm, &d->serial, &d->index);
            d->comm = (uint8_t)comm;
        } else if (!strcmp(key, "tested")) {
            sscanf(rest, "%u %u %u", &tested[0], &tested[1], &tested[2]);
        } else if (!strcmp(key, "installed")) {
            sscanf(rest, "%u %u %u", &installed[0], &installed[1], &installed[2]);
        } else if (!strcmp(key, "comports")) {
            for (p = strtok(rest, " "); p && n_com_ports < 32; p = strtok(NULL, " "))
                com_ports[n_com_ports++] = (uint8_t)atoi(p);
        } else if (!d) {
            continue;
        } else if (!strcmp(key, "interface") && d->n_interfaces < MAX_INTERFACES) {
            unsigned t, c, n;
            sscanf(rest, "%u %u %u", &t, &c, &n);
            d->interfaces[d->n_interfaces++] = (interface_t){ (uint8_t)t, (uint8_t)c, (uint8_t)n };
        } else if (!strcmp(key, "ip")) {
            d->ip = parse_ip(rest);
        } else if (!strcmp(key, "mask")) {
            d->mask = parse_ip(rest);
        } else if (!strcmp(key, "gateway")) {
            d->gateway = parse_ip(rest);
        } else if (!strcmp(key, "port")) {
            d->port = (uint16_t)atoi(rest);
        } else if (!strcmp(key, "host")) {
            d->host_serial = (uint32_t)strtoul(rest, NULL, 10);
        } else if (!strcmp(key, "com")) {
            d->com_port = (uint8_t)atoi(rest);
        } else if (!strcmp(key, "firmware")) {
            for (p = rest; *p; p++)
                if (*p == '|')
                    *p = '\n';
            snprintf(d->firmware, sizeof d->firmware, "%s", rest);
        } else if (!strcmp(key, "temperature")) {
            sscanf(rest, "%f %f %f %f", &d->temperature[0], &d->temperature[1], &d->temperature[2], &d->temperature[3]);
        } else if (!strcmp(key, "fpga")) {
            sscanf(rest, "%u %u %u", &d->vhdl, &d->hardware, &d->lvds_serial);
        } else if (!strcmp(key, "lvds")) {
            char role[16];
            unsigned s, ds, l;
            sscanf(rest, "%15s %u %u %u", role, &s, &ds, &l);
            d->grabber = !strcmp(role, "grabber");
            d->generator = !strcmp(role, "generator");
            d->serdes = (uint8_t)s;
            d->deserializer = (uint8_t)ds;
            d->lock = (uint8_t)l;
        } else if (!strcmp(key, "timing")) {
            uint32_t *t = d->timing;
            sscanf(rest, "%u %u %u %u %u %u %u %u %u", &t[0], &t[1], &t[2], &t[3], &t[4], &t[5], &t[6], &t[7], &t[8]);
        } else if (!strcmp(key, "resistors")) {
            d->resistors = (uint32_t)atoi(rest);
        } else if (!strcmp(key, "pcie")) {
            unsigned v[4];
            sscanf(rest, "%u %u %u %u", &v[0], &v[1], &v[2], &v[3]);
            for (int i = 0; i < 4; i++)
                d->pcie[i] = (uint8_t)v[i];
        }
    }
    fclose(f);
    return ERR_NONE;
}

static device_t *by_serial(uint32_t serial)
{
    for (int i = 0; i < n_devices; i++)
        if (devices[i].serial == serial && devices[i].comm != COMM_USB_OVER_ETHERNET)
            return &devices[i];
    return NULL;
}

static device_t *device_of(uint32_t handle)
{
    if (handle < FIRST_HANDLE || handle >= FIRST_HANDLE + MAX_HANDLES)
        return NULL;
    return handles[handle - FIRST_HANDLE];
}

#define DEVICE(handle)                                                    \
    device_t *d;                                                          \
    if (load() != ERR_NONE)                                               \
        return ERR_DATA;                                                  \
    if (!(d = device_of(handle)))                                         \
        return fail(ERR_HANDLE, "Invalid port handle");

/* One 40-byte record, at the offsets the wrapper reads. */
static void put_record(uint8_t *r, const device_t *d, const interface_t *itf)
{
    const device_t *host = d->comm == COMM_USB_OVER_ETHERNET ? by_serial(d->host_serial) : d;
    memset(r, 0, 40);
    r[0] = itf->type;
    r[1] = itf->controller;
    r[2] = itf->number;
    r[3] = d->comm;
    memcpy(r + 4, &d->type, 4);
    memcpy(r + 8, &d->serial, 4);
    memcpy(r + 12, &d->index, 4);
    if (host) {
        memcpy(r + 16, &host->ip, 4);
        memcpy(r + 20, &host->port, 2);
        memcpy(r + 24, &host->mask, 4);
        memcpy(r + 32, &host->gateway, 4);
    }
    r[22] = d->com_port;
    memcpy(r + 28, &d->host_serial, 4);
}

typedef int (*device_filter)(const device_t *d, const void *arg);

static uint32_t list(device_filter keep, const void *arg, uint8_t *records, uint32_t max, uint32_t *number)
{
    uint32_t n = 0;
    if (load() != ERR_NONE)
        return ERR_DATA;
    for (int i = 0; i < n_devices; i++) {
        if (!keep(&devices[i], arg))
            continue;
        for (int k = 0; k < devices[i].n_interfaces; k++) {
            if (n == max)
                return fail(ERR_BUFFER, "Too many interfaces for the buffer");
            put_record(records + 40 * n++, &devices[i], &devices[i].interfaces[k]);
        }
    }
    *number = n;
    return ERR_NONE;
}

static int is_pci_pxi(const device_t *d, const void *arg)
{
    (void)arg;
    return d->comm == 1 || d->comm == 2 || d->comm == 7 || d->comm == 8;
}

static int is_usb(const device_t *d, const void *arg)
{
    (void)arg;
    return d->comm == COMM_USB;
}

typedef struct { int mode, n_ips, n_adapters; uint32_t ips[64], adapters[64][2]; } scan_settings_t;

/* value holds 64 bytes */
static const char *attribute(const char *element, const char *name, char *value)
{
    char pattern[40];
    const char *p, *end = strchr(element, '>');
    snprintf(pattern, sizeof pattern, " %s=\"", name);
    value[0] = 0;
    if ((p = strstr(element, pattern)) && (!end || p < end))
        sscanf(p + strlen(pattern), "%63[^\"]", value);
    return value;
}

/* The explorer's g_settings.xml under <install dir>/bin: ScanMode 0 scans nothing, 1 the checked
 * IP list, 2 the subnets of the checked network adapters. */
static void read_scan_settings(scan_settings_t *s)
{
    char path[600], *text, value[64], mask[64];
    const char *p;
    long size;
    FILE *f;
    memset(s, 0, sizeof *s);
    snprintf(path, sizeof path, "%s/bin/g_settings.xml", install_dir());
    if (!(f = fopen(path, "r")))
        return;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    rewind(f);
    text = calloc(1, (size_t)size + 1);
    if (fread(text, 1, (size_t)size, f) != (size_t)size)
        text[0] = 0;
    fclose(f);
    if ((p = strstr(text, "<ScanMode>")))
        s->mode = atoi(p + strlen("<ScanMode>"));
    for (p = text; (p = strstr(p, "<IPAddress ")) && s->n_ips < 64; p++)
        if (strcmp(attribute(p, "checkState", value), "0"))
            s->ips[s->n_ips++] = parse_ip(attribute(p, "value", value));
    for (p = text; (p = strstr(p, "<NetworkAdapter ")) && s->n_adapters < 64; p++)
        if (!strcmp(attribute(p, "checkState", value), "1")) {
            s->adapters[s->n_adapters][0] = parse_ip(attribute(p, "ip", value));
            s->adapters[s->n_adapters++][1] = parse_ip(attribute(p, "mask", mask));
        }
    free(text);
}

static int is_scanned_ethernet(const device_t *d, const void *arg)
{
    const scan_settings_t *s = arg;
    if (d->comm == COMM_USB_OVER_ETHERNET)
        return (d = by_serial(d->host_serial)) && d->comm == COMM_ETHERNET && is_scanned_ethernet(d, arg);
    if (d->comm != COMM_ETHERNET)
        return 0;
    if (s->mode == 1)
        for (int i = 0; i < s->n_ips; i++)
            if (s->ips[i] == d->ip)
                return 1;
    if (s->mode == 2)
        for (int i = 0; i < s->n_adapters; i++)
            if ((s->adapters[i][0] & s->adapters[i][1]) == (d->ip & s->adapters[i][1]))
                return 1;
    return 0;
}

typedef struct { const uint8_t *ports; uint32_t n; } port_list_t;

static int is_on_port(const device_t *d, const void *arg)
{
    const port_list_t *ports = arg;
    for (uint32_t i = 0; d->comm == COMM_SERIAL && i < ports->n; i++)
        if (ports->ports[i] == d->com_port)
            return 1;
    return 0;
}

uint32_t G_GetErrorText(uint32_t portHandle, uint32_t errorCode, char *text, uint32_t size)
{
    (void)portHandle;
    snprintf(text, size, "%s (error 0x%X)", last_error, errorCode);
    return ERR_NONE;
}

uint32_t G_Interface_GetInterfaceList_PciPxi(uint8_t *records, uint32_t max, uint32_t *number)
{
    return list(is_pci_pxi, NULL, records, max, number);
}

uint32_t G_Interface_GetInterfaceList_Usb(uint8_t *records, uint32_t max, uint32_t *number)
{
    return list(is_usb, NULL, records, max, number);
}

uint32_t G_Interface_GetInterfaceList_Ethernet(uint8_t *records, uint32_t max, uint32_t *number)
{
    scan_settings_t settings;
    read_scan_settings(&settings);
    return list(is_scanned_ethernet, &settings, records, max, number);
}

uint32_t G_Interface_GetInterfaceList_Serial(const uint8_t *ports, uint32_t n, uint8_t *records, uint32_t max, uint32_t *number)
{
    port_list_t list_of_ports = { ports, n };
    return list(is_on_port, &list_of_ports, records, max, number);
}

/* Finds the device the 20-byte interface info addresses, in the layout its flags select. */
uint32_t G_OpenInterface(uint32_t flags, const uint8_t *info, uint32_t *portHandle)
{
    int32_t type;
    uint16_t info_flags, port;
    uint32_t card, ip;
    device_t *found = NULL;
    *portHandle = 0xff;
    (void)flags;
    if (load() != ERR_NONE)
        return ERR_DATA;
    memcpy(&type, info, 4);
    memcpy(&info_flags, info + 6, 2);
    for (int i = 0; i < n_devices && !found; i++) {
        device_t *d = &devices[i];
        if (info_flags & FLAG_USB_OVER_ETHERNET) {
            device_t *host = by_serial(d->host_serial);
            memcpy(&card, info + 8, 4);
            memcpy(&port, info + 12, 2);
            memcpy(&ip, info + 16, 4);
            if (d->comm == COMM_USB_OVER_ETHERNET && d->type == type && d->index == card && host && host->ip == ip && host->port == port)
                found = d;
        } else if (type == HOST_ETHERNET || (info_flags & FLAG_ETHERNET)) {
            memcpy(&port, info + 8, 2);
            memcpy(&ip, info + 12, 4);
            if (d->comm == COMM_ETHERNET && d->ip == ip && d->port == port)
                found = d;
        } else if (type == HOST_APIX_TX || type == HOST_APIX_RX) {
            if (d->comm == COMM_SERIAL && d->type == type && d->com_port == info[8])
                found = d;
        } else {
            memcpy(&card, info + 8, 4);
            if (d->comm != COMM_ETHERNET && d->comm != COMM_USB_OVER_ETHERNET && d->type == type && d->index == card)
                found = d;
        }
    }
    if (!found)
        return fail(ERR_NOT_FOUND, "No device answers at this address");
    for (int k = 0; k < found->n_interfaces; k++) {
        if (found->interfaces[k].controller != info[4] || found->interfaces[k].number != info[5])
            continue;
        for (int h = 0; h < MAX_HANDLES; h++)
            if (!handles[h]) {
                handles[h] = found;
                *portHandle = FIRST_HANDLE + (uint32_t)h;
                return ERR_NONE;
            }
        return fail(ERR_HANDLE, "No free port handle");
    }
    return fail(ERR_NOT_FOUND, "The device has no such interface");
}

uint32_t G_CloseInterface(uint32_t portHandle)
{
    DEVICE(portHandle);
    (void)d;
    handles[portHandle - FIRST_HANDLE] = NULL;
    return ERR_NONE;
}

uint32_t G_Interface_GetSerialNumber(uint32_t portHandle, uint32_t *serial)
{
    DEVICE(portHandle);
    *serial = d->serial;
    return ERR_NONE;
}

uint32_t G_InterfaceConfig_GetInstallDir(char *path, uint32_t size)
{
    char bin[600];
    snprintf(bin, sizeof bin, "%s/bin", install_dir());
    mkdir(install_dir(), 0755);
    mkdir(bin, 0755);
    snprintf(path, size, "%s", install_dir());
    return ERR_NONE;
}

uint32_t G_InterfaceConfig_GetConfigFilePath(char *path, uint32_t size)
{
    snprintf(path, size, "%s/bin/G_Api_Config.xml", install_dir());
    return ERR_NONE;
}

static uint32_t package(const uint32_t *version, uint32_t *major, uint32_t *minor, uint32_t *build)
{
    if (load() != ERR_NONE)
        return ERR_DATA;
    if (!version[0] && !version[1] && !version[2])
        return fail(ERR_NOT_FOUND, "No firmware package installed");
    *major = version[0];
    *minor = version[1];
    *build = version[2];
    return ERR_NONE;
}

uint32_t G_GetFirmwarePackageVersion_Tested(uint32_t *major, uint32_t *minor, uint32_t *build)
{
    return package(tested, major, minor, build);
}

uint32_t G_GetFirmwarePackageVersion_Installed(uint32_t *major, uint32_t *minor, uint32_t *build)
{
    return package(installed, major, minor, build);
}

/* This machine's own IPv4 adapters. */
uint32_t G_Ethernet_GetNetworkAdapterInfo(uint32_t *ips, uint32_t *masks, uint32_t max, uint32_t *number)
{
    struct ifaddrs *all, *a;
    *number = 0;
    if (getifaddrs(&all) != 0)
        return fail(ERR_NOT_FOUND, "Cannot list the network adapters");
    for (a = all; a && *number < max; a = a->ifa_next)
        if (a->ifa_addr && a->ifa_netmask && a->ifa_addr->sa_family == AF_INET) {
            ips[*number] = ((struct sockaddr_in *)a->ifa_addr)->sin_addr.s_addr;
            masks[(*number)++] = ((struct sockaddr_in *)a->ifa_netmask)->sin_addr.s_addr;
        }
    freeifaddrs(all);
    return ERR_NONE;
}

uint32_t G_Serial_GetComPorts(uint8_t *ports, uint32_t max, uint32_t *number)
{
    if (load() != ERR_NONE)
        return ERR_DATA;
    for (*number = 0; *number < max && (int)*number < n_com_ports; (*number)++)
        ports[*number] = com_ports[*number];
    return ERR_NONE;
}

uint32_t G_PcieDma_GetBusData(uint32_t portHandle, uint8_t *capSpeed, uint8_t *capLanes, uint8_t *staSpeed, uint8_t *staLanes)
{
    DEVICE(portHandle);
    if (d->comm != 7 && d->comm != 8)
        return fail(ERR_NOT_SUPPORTED, "Not a PCIe device");
    *capSpeed = d->pcie[0];
    *capLanes = d->pcie[1];
    *staSpeed = d->pcie[2];
    *staLanes = d->pcie[3];
    return ERR_NONE;
}

uint32_t G_Fpga_ReadVhdlDesignVersion(uint32_t portHandle, uint32_t *version)
{
    DEVICE(portHandle);
    *version = d->vhdl;
    return ERR_NONE;
}

uint32_t G_Common_InitInterface(uint32_t portHandle)
{
    DEVICE(portHandle);
    (void)d;
    return ERR_NONE;
}

uint32_t G_Common_GetFirmwareVersion(uint32_t portHandle, char *version, uint32_t size)
{
    DEVICE(portHandle);
    if (!d->firmware[0])
        return fail(ERR_NOT_SUPPORTED, "The device has no firmware version");
    snprintf(version, size, "%s", d->firmware);
    return ERR_NONE;
}

uint32_t G_Common_GetTemperature(uint32_t portHandle, float *core, float *coreMax, float *coreMin, float *board)
{
    DEVICE(portHandle);
    *core = d->temperature[0];
    *coreMax = d->temperature[1];
    *coreMin = d->temperature[2];
    *board = d->temperature[3];
    return ERR_NONE;
}

static uint32_t set_address(uint32_t portHandle, uint32_t *(*field)(device_t *), uint32_t value)
{
    DEVICE(portHandle);
    if (d->comm != COMM_ETHERNET)
        return fail(ERR_NOT_SUPPORTED, "Not an Ethernet device");
    *field(d) = value;
    return ERR_NONE;
}

static uint32_t *ip_of(device_t *d) { return &d->ip; }
static uint32_t *mask_of(device_t *d) { return &d->mask; }
static uint32_t *gateway_of(device_t *d) { return &d->gateway; }

uint32_t G_Common_Ethernet_IpAddress_Set(uint32_t portHandle, uint32_t value)
{
    return set_address(portHandle, ip_of, value);
}

uint32_t G_Common_Ethernet_SubNetMask_Set(uint32_t portHandle, uint32_t value)
{
    return set_address(portHandle, mask_of, value);
}

uint32_t G_Common_Ethernet_DefaultGateway_Set(uint32_t portHandle, uint32_t value)
{
    return set_address(portHandle, gateway_of, value);
}

/* A new feature code is a licence check on the device; this stand-in refuses every code. */
uint32_t G_Common_FeatureCode_Set(uint32_t portHandle, const char *code)
{
    DEVICE(portHandle);
    (void)d;
    (void)code;
    return fail(ERR_LICENCE, "The device refused the feature code: no licence for it");
}

uint32_t G_Resistors_GetNumberOfResistors(uint32_t portHandle)
{
    device_t *d = load() == ERR_NONE ? device_of(portHandle) : NULL;
    return d ? d->resistors : 0;
}

uint32_t G_Flasher_ResetController(uint32_t portHandle, uint8_t mode, uint8_t checkForSuccess)
{
    DEVICE(portHandle);
    (void)d;
    (void)mode;
    (void)checkForSuccess;
    return ERR_NONE;
}

/* An update file names its device type on the line "device_type <n>" and the firmware it holds on
 * "version <text>"; after flashing, the device reports that version. */
uint32_t G_Flasher_FlashFirmware(uint32_t portHandle, const char *fileName, progress_cb progress)
{
    char line[256], version[200] = "";
    int type = -1;
    FILE *f;
    char *end;
    DEVICE(portHandle);
    if (progress)
        progress(0, "Reading update file");
    if (!(f = fopen(fileName, "r")))
        return fail(ERR_FILE, "Cannot read the update file");
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!strncmp(line, "device_type ", 12))
            type = atoi(line + 12);
        else if (!strncmp(line, "version ", 8))
            snprintf(version, sizeof version, "%.199s", line + 8);
    }
    fclose(f);
    if (type < 0 || !version[0])
        return fail(ERR_FILE, "Inconsistent update file");
    if (type != d->type)
        return fail(ERR_TARGET, "The update file is for another device type");
    for (int p = 10; progress && p <= 100; p += 30)
        progress((uint8_t)p, p < 100 ? "Downloading data" : "Restarting");
    end = strchr(d->firmware, '\n');
    snprintf(line, sizeof line, "%s", end ? end : "");
    snprintf(d->firmware, sizeof d->firmware, "Version: %s%s", version, line);
    return ERR_NONE;
}

uint8_t G_Lvds_IsGrabber(uint32_t portHandle)
{
    device_t *d = load() == ERR_NONE ? device_of(portHandle) : NULL;
    return d && d->grabber;
}

uint8_t G_Lvds_IsGenerator(uint32_t portHandle)
{
    device_t *d = load() == ERR_NONE ? device_of(portHandle) : NULL;
    return d && d->generator;
}

uint32_t G_Lvds_Common_Property_GetById(uint32_t portHandle, uint32_t id, uint32_t *value)
{
    DEVICE(portHandle);
    if (!d->grabber && !d->generator)
        return fail(ERR_NOT_SUPPORTED, "Not an LVDS device");
    switch (id) {
    case 0: *value = d->vhdl; break;
    case 1: *value = d->hardware; break;
    case 2: *value = d->serdes; break;
    case 3: *value = d->lock; break;
    case 4: *value = d->lvds_serial; break;
    default: return fail(ERR_NOT_SUPPORTED, "Unknown property");
    }
    return ERR_NONE;
}

uint32_t G_Lvds_Common_SerDes_Get(uint32_t portHandle, uint8_t *serdes)
{
    DEVICE(portHandle);
    if (!d->grabber && !d->generator)
        return fail(ERR_NOT_SUPPORTED, "Not an LVDS device");
    *serdes = d->serdes;
    return ERR_NONE;
}

uint32_t G_Lvds_FrameGrabber1_GetHardwareInfo(uint32_t portHandle, uint32_t *fpga, uint32_t *hardware, uint8_t *deserializer, uint8_t *lock)
{
    DEVICE(portHandle);
    if (!d->grabber)
        return fail(ERR_NOT_SUPPORTED, "Not a frame grabber");
    *fpga = d->vhdl;
    *hardware = d->hardware;
    *deserializer = d->deserializer;
    *lock = d->lock;
    return ERR_NONE;
}

uint32_t G_Lvds_FrameGenerator_GetHardwareInfo(uint32_t portHandle, uint32_t *timing, uint16_t *fpga, uint8_t *serializer)
{
    DEVICE(portHandle);
    if (!d->generator)
        return fail(ERR_NOT_SUPPORTED, "Not a frame generator");
    memcpy(timing, d->timing, sizeof d->timing);
    *fpga = (uint16_t)d->vhdl;
    *serializer = d->serdes;
    return ERR_NONE;
}
