/*
 * Stand-in for the light-source controller's driver LHController_VDC.dll and for the controller
 * behind it, which can't be had here. It exports, cdecl, the entry points that
 * src/LHController_VDC.cs imports, and simulates one 4-channel controller per open handle, in
 * memory: nothing is sent over a network or a serial line. Switching a channel and firing a strobe
 * write one line to standard error, which is what a person at the bench would see of the lamp.
 * Built by stubs/LHController_VDC.targets into LHController_VDC.dll.so beside the program.
 */
#include <ctype.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

enum {
    LH_SUCCEED = 0,
    LH_ERR_CREATEETHECON_FAILED = 1001,
    LH_ERR_INVALIDHANDLE = 1003,
    LH_ERR_MAXIMUM = 1004,
    LH_ERR_INITSERIAL_FAILED = 1005,
    LH_ERR_CHINDEX_OUTRANGE = 1007,
    LH_ERR_CHINDEX_LACK = 1009,
    LH_ERR_BRIGHTNESS_LEVElL = 1010,
    LH_ERR_TRIGGRRWIDTH = 1012,
    LH_ERR_TRIGGRRMODE = 1013,
    LH_ERR_VOLTAGE = 1014,
    LH_ERR_DEFAULT = 1015,
    LH_ERR_BAUDRATE = 1016,
    LH_ERR_PARAMETER = 1017,
    LH_ERR_SETSERVERIP_FAILD = 1042,
    LH_ERR_SETSERVERSUBNETMASK_FAILD = 1043,
    LH_ERR_SETSERVERGATEWAY_FAILD = 1044,
    LH_ERR_SETCLIENTIP_FAILD = 1045,
    LH_ERR_SETSERVERPORT_FAILD = 1046,
    LH_ERR_SETCLIENTPORT_FAILD = 1047,
};

#define CHANNELS 4
#define MAX_CONTROLLERS 8
#define MAX_STROBES 16
#define TEXT 16 /* text written back: at most 15 characters and a terminating zero */
#define FIRMWARE_VERSION "STANDIN-1.0"
#define TEMPERATURE 25

/* What Save keeps, Reboot brings back and Format resets. */
typedef struct {
    int32_t brightness[CHANNELS];
    int32_t trigger_width[CHANNELS];
    int32_t external_trigger[CHANNELS];
    int32_t voltage[CHANNELS];
    int32_t default_output[CHANNELS];
    int32_t io_mode[3]; /* indexed by inputOutput: 1 input, 2 output */
    int32_t baudrate;
    char server_ip[TEXT], subnet_mask[TEXT], gateway[TEXT], client_ip[TEXT];
    int32_t server_port, client_port;
} settings;

typedef struct {
    int64_t handle; /* 0: slot free */
    settings now, saved;
    int lit[CHANNELS];
    int output_line;
    int residual_voltage;
} controller;

static const settings factory = {
    .trigger_width = {10, 10, 10, 10},
    .voltage = {24, 24, 24, 24},
    .baudrate = 19200,
    .server_ip = "192.168.1.100",
    .subnet_mask = "255.255.255.0",
    .gateway = "192.168.1.1",
    .client_ip = "192.168.1.10",
    .server_port = 12416,
    .client_port = 12416,
};

static controller table[MAX_CONTROLLERS];
static int64_t last_handle;
static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;

/* Locks the table and finds the open controller of a handle; every caller ends with leave(). */
static controller *enter(int64_t handle)
{
    pthread_mutex_lock(&table_lock);
    for (int i = 0; handle > 0 && i < MAX_CONTROLLERS; i++)
        if (table[i].handle == handle)
            return &table[i];
    return NULL;
}

static int32_t leave(int32_t code)
{
    pthread_mutex_unlock(&table_lock);
    return code;
}

static int channel_ok(int32_t channel) { return channel >= 0 && channel < CHANNELS; }
static int width_ok(int32_t width) { return width > 0 && width % 10 == 0; }
static int baudrate_ok(int32_t baudrate) { return baudrate >= 75 && baudrate <= 115200; }

static int is_ipv4(const char *text)
{
    if (!text)
        return 0;
    for (int part = 0; part < 4; part++) {
        int value = 0, digits = 0;
        while (digits < 3 && isdigit((unsigned char)*text))
            value = value * 10 + (*text++ - '0'), digits++;
        if (digits == 0 || value > 255 || (part < 3 && *text++ != '.'))
            return 0;
    }
    return *text == '\0';
}

static void copy_text(char *to, const char *from)
{
    snprintf(to, TEXT, "%s", from);
}

static void lamp(controller *c, int channel, int on)
{
    if (c->lit[channel] && !on)
        c->residual_voltage = 1;
    c->lit[channel] = on;
    if (on)
        fprintf(stderr, "channel %d on, brightness %d\n", channel, c->now.brightness[channel]);
    else
        fprintf(stderr, "channel %d off\n", channel);
}

static void strobe(int channel, int32_t width)
{
    fprintf(stderr, "channel %d strobe %d us\n", channel, width);
}

static int32_t open_controller(int64_t *handle)
{
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAX_CONTROLLERS; i++) {
        if (table[i].handle == 0) {
            memset(&table[i], 0, sizeof table[i]);
            table[i].handle = ++last_handle;
            table[i].now = table[i].saved = factory;
            *handle = table[i].handle;
            return leave(LH_SUCCEED);
        }
    }
    return leave(LH_ERR_MAXIMUM);
}

static int32_t close_controller(int64_t handle)
{
    controller *c = enter(handle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    c->handle = 0;
    return leave(LH_SUCCEED);
}

/* field is the offsetof() of an int32_t, or of an int32_t[CHANNELS] per-channel setting, in settings. */
static int32_t *setting(controller *c, size_t field)
{
    return (int32_t *)((char *)&c->now + field);
}

static int32_t set_channel_setting(int64_t handle, int32_t channel, size_t field, int32_t value, int valid, int32_t error)
{
    controller *c = enter(handle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!channel_ok(channel))
        return leave(LH_ERR_CHINDEX_OUTRANGE);
    if (!valid)
        return leave(error);
    setting(c, field)[channel] = value;
    return leave(LH_SUCCEED);
}

static int32_t read_channel_setting(int64_t handle, int32_t channel, size_t field, int32_t *value)
{
    controller *c = enter(handle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!channel_ok(channel))
        return leave(LH_ERR_CHINDEX_OUTRANGE);
    *value = setting(c, field)[channel];
    return leave(LH_SUCCEED);
}

/* field is the offsetof() of a char[TEXT] in settings. */
static int32_t set_address(int64_t handle, size_t field, const char *address, int32_t error)
{
    controller *c = enter(handle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!is_ipv4(address))
        return leave(error);
    copy_text((char *)&c->now + field, address);
    return leave(LH_SUCCEED);
}

static int32_t set_setting(int64_t handle, size_t field, int32_t value, int valid, int32_t error)
{
    controller *c = enter(handle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!valid)
        return leave(error);
    *setting(c, field) = value;
    return leave(LH_SUCCEED);
}

#define SETTING(name) offsetof(settings, name)

/* Connections */

EXPORT int32_t LHController_CreateEtheConnectionByIP(const char *serverIPAddress, int32_t serverPort, int64_t *controllerHandle)
{
    if (!is_ipv4(serverIPAddress) || serverPort < 0 || serverPort > 65535)
        return LH_ERR_CREATEETHECON_FAILED;
    return open_controller(controllerHandle);
}

EXPORT int32_t LHController_DestroyEtheConnection(int64_t controllerHandle)
{
    return close_controller(controllerHandle);
}

EXPORT int32_t LHController_InitSerialPort(const char *comName, int32_t baudrate, int64_t *controllerHandle)
{
    if (!comName || strncmp(comName, "COM", 3) != 0 || comName[3] == '\0' || strspn(comName + 3, "0123456789") != strlen(comName + 3))
        return LH_ERR_INITSERIAL_FAILED;
    if (!baudrate_ok(baudrate))
        return LH_ERR_BAUDRATE;
    return open_controller(controllerHandle);
}

EXPORT int32_t LHController_ReleaseSerialPort(int64_t controllerHandle)
{
    return close_controller(controllerHandle);
}

/* Channels and brightness */

static int32_t switch_channel(int64_t handle, int32_t channel, int on)
{
    controller *c = enter(handle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!channel_ok(channel))
        return leave(LH_ERR_CHINDEX_OUTRANGE);
    lamp(c, channel, on);
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_TurnonChannel(int64_t controllerHandle, int32_t channelIndex)
{
    return switch_channel(controllerHandle, channelIndex, 1);
}

EXPORT int32_t LHController_TurnoffChannel(int64_t controllerHandle, int32_t channelIndex)
{
    return switch_channel(controllerHandle, channelIndex, 0);
}

/* One character per channel, "1" on and "0" off, such as "1010". */
EXPORT int32_t LHController_TurnoffTurnonChannel(int64_t controllerHandle, const char *channelIndex)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    size_t length = strlen(channelIndex);
    if (length < CHANNELS)
        return leave(LH_ERR_CHINDEX_LACK);
    if (length > CHANNELS)
        return leave(LH_ERR_CHINDEX_OUTRANGE);
    if (strspn(channelIndex, "01") != length)
        return leave(LH_ERR_PARAMETER);
    for (int i = 0; i < CHANNELS; i++)
        lamp(c, i, channelIndex[i] == '1');
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_SetIntensity(int64_t controllerHandle, int32_t channelIndex, int32_t intensity)
{
    return set_channel_setting(controllerHandle, channelIndex, SETTING(brightness), intensity,
                               intensity >= 0 && intensity <= 255, LH_ERR_BRIGHTNESS_LEVElL);
}

EXPORT int32_t LHController_ReadIntensity(int64_t controllerHandle, int32_t channelIndex, int32_t *intensity)
{
    return read_channel_setting(controllerHandle, channelIndex, SETTING(brightness), intensity);
}

EXPORT int32_t LHController_TurnonChannelSetIntensity(int64_t controllerHandle, int32_t channelIndex, int32_t intensity)
{
    int32_t code = LHController_SetIntensity(controllerHandle, channelIndex, intensity);
    return code == LH_SUCCEED ? LHController_TurnonChannel(controllerHandle, channelIndex) : code;
}

/* Strobes and trigger width */

EXPORT int32_t LHController_AStrobeTrigger(int64_t controllerHandle, int32_t channelIndex)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!channel_ok(channelIndex))
        return leave(LH_ERR_CHINDEX_OUTRANGE);
    strobe(channelIndex, c->now.trigger_width[channelIndex]);
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_TimeTrobeTrigger(int64_t controllerHandle, int32_t channelIndex, int32_t triggerWidth)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (!channel_ok(channelIndex))
        return leave(LH_ERR_CHINDEX_OUTRANGE);
    if (!width_ok(triggerWidth))
        return leave(LH_ERR_TRIGGRRWIDTH);
    strobe(channelIndex, triggerWidth);
    return leave(LH_SUCCEED);
}

/* Channel indexes separated by commas, such as "0,2,1", at most 16, fired in that order. */
EXPORT int32_t LHController_ManyStrobeTrigger(int64_t controllerHandle, const char *channelIndex)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    int channels[MAX_STROBES], count = 0;
    for (const char *entry = channelIndex;; entry++) {
        size_t digits = strspn(entry, "0123456789");
        if (count == MAX_STROBES || digits == 0 || (entry[digits] != ',' && entry[digits] != '\0'))
            return leave(LH_ERR_PARAMETER);
        long channel = strtol(entry, NULL, 10);
        if (channel >= CHANNELS)
            return leave(LH_ERR_CHINDEX_OUTRANGE);
        channels[count++] = (int)channel;
        entry += digits;
        if (*entry == '\0')
            break;
    }
    for (int i = 0; i < count; i++)
        strobe(channels[i], c->now.trigger_width[channels[i]]);
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_SetTriggerWidth(int64_t controllerHandle, int32_t channelIndex, int32_t triggerWidth)
{
    return set_channel_setting(controllerHandle, channelIndex, SETTING(trigger_width), triggerWidth,
                               width_ok(triggerWidth), LH_ERR_TRIGGRRWIDTH);
}

EXPORT int32_t LHController_ReadTriggerWidth(int64_t controllerHandle, int32_t channelIndex, int32_t *triggerWidth)
{
    return read_channel_setting(controllerHandle, channelIndex, SETTING(trigger_width), triggerWidth);
}

/* External trigger, output voltage, default output */

EXPORT int32_t LHController_SetExternalTrigger(int64_t controllerHandle, int32_t channelIndex, int32_t channelMode)
{
    return set_channel_setting(controllerHandle, channelIndex, SETTING(external_trigger), channelMode,
                               channelMode == 0 || channelMode == 1, LH_ERR_TRIGGRRMODE);
}

EXPORT int32_t LHController_ReadExternalTrigger(int64_t controllerHandle, int32_t channelIndex, int32_t *channelMode)
{
    return read_channel_setting(controllerHandle, channelIndex, SETTING(external_trigger), channelMode);
}

EXPORT int32_t LHController_SetoutputVoltage(int64_t controllerHandle, int32_t channelIndex, int32_t voltage)
{
    return set_channel_setting(controllerHandle, channelIndex, SETTING(voltage), voltage,
                               voltage >= 0 && voltage <= 48, LH_ERR_VOLTAGE);
}

EXPORT int32_t LHController_ReadOutputVoltage(int64_t controllerHandle, int32_t channelIndex, int32_t *voltage)
{
    return read_channel_setting(controllerHandle, channelIndex, SETTING(voltage), voltage);
}

EXPORT int32_t LHController_SetDefaultOutput(int64_t controllerHandle, int32_t channelIndex, int32_t channelDefault)
{
    return set_channel_setting(controllerHandle, channelIndex, SETTING(default_output), channelDefault,
                               channelDefault == 0 || channelDefault == 1, LH_ERR_DEFAULT);
}

EXPORT int32_t LHController_ReadDefaultOutput(int64_t controllerHandle, int32_t channelIndex, int32_t *channelDefault)
{
    return read_channel_setting(controllerHandle, channelIndex, SETTING(default_output), channelDefault);
}

/* External IO port */

EXPORT int32_t LHController_SedExternalIOmode(int64_t controllerHandle, int32_t inputOutput, int32_t externalmode)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if ((inputOutput != 1 && inputOutput != 2) || externalmode < 0 || externalmode > 2)
        return leave(LH_ERR_PARAMETER);
    c->now.io_mode[inputOutput] = externalmode;
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_ReadExternalIOmode(int64_t controllerHandle, int32_t inputOutput, int32_t *externalmode)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (inputOutput != 1 && inputOutput != 2)
        return leave(LH_ERR_PARAMETER);
    *externalmode = c->now.io_mode[inputOutput];
    return leave(LH_SUCCEED);
}

/* The input line is wired to the output line, so it reads back what was set. */
EXPORT int32_t LHController_ReadInput(int64_t controllerHandle, char *readInput)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    copy_text(readInput, c->output_line ? "1" : "0");
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_SetOutput(int64_t controllerHandle, const char *output)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    if (strcmp(output, "1") != 0 && strcmp(output, "0") != 0)
        return leave(LH_ERR_PARAMETER);
    c->output_line = output[0] == '1';
    return leave(LH_SUCCEED);
}

/* Alarms and temperature */

/* "R,T": residual voltage, over-temperature. */
EXPORT int32_t LHController_Readalarm(int64_t controllerHandle, char *alarm)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    snprintf(alarm, TEXT, "%d,%d", c->residual_voltage, 0);
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_Clearedzalarm(int64_t controllerHandle)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    c->residual_voltage = 0;
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_Redtemperature(int64_t controllerHandle, int32_t *temperature)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    *temperature = TEMPERATURE;
    return leave(LH_SUCCEED);
}

/* System */

EXPORT int32_t LHController_Reboot(int64_t controllerHandle)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    c->now = c->saved;
    for (int i = 0; i < CHANNELS; i++)
        lamp(c, i, c->now.default_output[i]);
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_Format(int64_t controllerHandle)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    c->now = c->saved = factory;
    return leave(LH_SUCCEED);
}

EXPORT int32_t LHController_Save(int64_t controllerHandle)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    c->saved = c->now;
    return leave(LH_SUCCEED);
}

/* Serial and network settings: stored only, no address is ever contacted. */

EXPORT int32_t LHController_SetComBaudrate(int64_t controllerHandle, int32_t baudrate)
{
    return set_setting(controllerHandle, SETTING(baudrate), baudrate, baudrate_ok(baudrate), LH_ERR_BAUDRATE);
}

EXPORT int32_t LHController_SetServerIP(int64_t controllerHandle, const char *serverip)
{
    return set_address(controllerHandle, SETTING(server_ip), serverip, LH_ERR_SETSERVERIP_FAILD);
}

EXPORT int32_t LHController_SetServerSubnetMask(int64_t controllerHandle, const char *subnetmask)
{
    return set_address(controllerHandle, SETTING(subnet_mask), subnetmask, LH_ERR_SETSERVERSUBNETMASK_FAILD);
}

EXPORT int32_t LHController_SetServerGateway(int64_t controllerHandle, const char *gateway)
{
    return set_address(controllerHandle, SETTING(gateway), gateway, LH_ERR_SETSERVERGATEWAY_FAILD);
}

EXPORT int32_t LHController_SetClientIP(int64_t controllerHandle, const char *clientIP)
{
    return set_address(controllerHandle, SETTING(client_ip), clientIP, LH_ERR_SETCLIENTIP_FAILD);
}

EXPORT int32_t LHController_SetServerPort(int64_t controllerHandle, int32_t serverport)
{
    return set_setting(controllerHandle, SETTING(server_port), serverport, serverport >= 1 && serverport <= 65535, LH_ERR_SETSERVERPORT_FAILD);
}

EXPORT int32_t LHController_SetClientPort(int64_t controllerHandle, int32_t clientport)
{
    return set_setting(controllerHandle, SETTING(client_port), clientport, clientport >= 1 && clientport <= 65535, LH_ERR_SETCLIENTPORT_FAILD);
}

EXPORT int32_t LHController_ReadTCPIP(int64_t controllerHandle, char *serverIP, char *serverSubnetMask, char *serverGateway,
                                      char *clientIP, int32_t *serverport, int32_t *clientport)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    copy_text(serverIP, c->now.server_ip);
    copy_text(serverSubnetMask, c->now.subnet_mask);
    copy_text(serverGateway, c->now.gateway);
    copy_text(clientIP, c->now.client_ip);
    *serverport = c->now.server_port;
    *clientport = c->now.client_port;
    return leave(LH_SUCCEED);
}

/* Version */

EXPORT int32_t LHController_Readversion(int64_t controllerHandle, char *version)
{
    controller *c = enter(controllerHandle);
    if (!c)
        return leave(LH_ERR_INVALIDHANDLE);
    copy_text(version, FIRMWARE_VERSION);
    return leave(LH_SUCCEED);
}
