/*
 * Stand-in for Windows' HID stack with one lag tester unit attached. It is not the real host:
 * these machines have neither Windows nor the unit. Built into one shared library and installed
 * as libsetupapi.so, libhid.so, libkernel32.so and libuser32.so, it exports the entry points that
 * LagTesterConfig.Win32Usb declares, in the layouts that Mono marshals them in (CharSet.Auto
 * strings are 8-bit there), so the program's own P/Invoke code runs against it.
 *
 * Settings (environment):
 *   LAGTESTER_DETACHED      set to anything but 0: no unit is attached; attaching it again powers
 *                           it up afresh (application firmware, first mode, default timings)
 *   LAGTESTER_MANUFACTURER  manufacturer string   (default "Stand-in Electronics")
 *   LAGTESTER_PRODUCT       product string        (default "4K Lag Tester")
 *   LAGTESTER_SERIAL        serial number string  (default "LT4K000001")
 *   LAGTESTER_VERSION       firmware version, major in the high byte (default 0x0405, "4.5")
 *   LAGTESTER_MEASUREMENTS  text file, one measurement a line: lag_us sample0 sample1 ...
 *
 * Reports are 65 bytes, report ID 0 first. The status feature report is 00 02 02, the mode (low
 * byte first), the reported custom slot, a zero byte, then that slot's 20 timing words. Each
 * feature report the unit receives is printed as hex on stderr.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define REPORT_LENGTH 65
#define SAMPLES_PER_REPORT 28
#define MAX_SAMPLES 65535
#define MEASUREMENT_PAUSE_US 300000
#define INITIAL_MODE 15 /* 3840x2160p60 */
#define HIDP_STATUS_SUCCESS 0x00110000

/* The unit's interface path: vendor 1209, product 0001, as DevicePath knows the lag tester. */
static const char unit_path[] = "\\\\?\\hid#vid_1209&pid_0001#7&1a2b3c4d&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
static const unsigned char hid_guid[16] = {0xb2, 0x55, 0x1e, 0x4d, 0x6f, 0xf1, 0xcf, 0x11,
                                           0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30};

typedef struct { uint32_t magic; int present; } device_list;
typedef struct {
    uint32_t magic;
    FILE *measurements;
    int32_t lag;
    uint16_t samples[MAX_SAMPLES];
    int sample_count, opened, report_index, report_count;
} unit_handle;
#define LIST_MAGIC 0x4c495354
#define HANDLE_MAGIC 0x48414e44

static pthread_mutex_t unit_lock = PTHREAD_MUTEX_INITIALIZER;
static int unit_mode, unit_slot, unit_bootloaded, unit_unplugged;
static uint16_t unit_slots[256][20];

static const char *setting(const char *name, const char *fallback)
{
    const char *value = getenv(name);
    return value && *value ? value : fallback;
}

static void power_up(void)
{
    /* 1920x1080, porches and syncs, dividers 1:1, no flags, 148.5MHz (clock index 19),
       the name "1080p60" two characters a word, then the three fixed words. */
    static const uint16_t timing[20] = {1920, 1080, 88, 44, 148, 4, 5, 36, 0, 0, 0, 19,
                                        '1' | '0' << 8, '8' | '0' << 8, 'p' | '6' << 8, '0' | ' ' << 8, ' ' | ' ' << 8,
                                        258, 772, 1286};
    unit_mode = INITIAL_MODE;
    unit_slot = 0;
    unit_bootloaded = 0;
    for (int slot = 0; slot < 256; slot++)
        memcpy(unit_slots[slot], timing, sizeof timing);
}

__attribute__((constructor)) static void start(void) { power_up(); }

/* Whether the unit is plugged in now; plugging it in again after it was seen unplugged powers
   it up afresh. Call with unit_lock held. */
static int unit_present(void)
{
    if (strcmp(setting("LAGTESTER_DETACHED", "0"), "0") != 0) {
        unit_unplugged = 1;
        return 0;
    }
    if (unit_unplugged) {
        unit_unplugged = 0;
        power_up();
    }
    return 1;
}

static int locked_present(void)
{
    pthread_mutex_lock(&unit_lock);
    int present = unit_present();
    pthread_mutex_unlock(&unit_lock);
    return present;
}

static unit_handle *as_handle(void *handle)
{
    unit_handle *unit = handle;
    return unit && unit != (void *)-1 && unit->magic == HANDLE_MAGIC ? unit : NULL;
}

/* setupapi */

EXPORT void *SetupDiGetClassDevs(const void *class_guid, const char *enumerator, void *parent, int32_t flags)
{
    device_list *list = calloc(1, sizeof *list);
    list->magic = LIST_MAGIC;
    list->present = memcmp(class_guid, hid_guid, 16) == 0 && locked_present();
    return list;
}

typedef struct { int32_t cbSize; unsigned char guid[16]; int32_t flags; void *reserved; } interface_data;

EXPORT int32_t SetupDiEnumDeviceInterfaces(device_list *list, void *device_info, const void *class_guid, int32_t index, interface_data *data)
{
    if (!list || list->magic != LIST_MAGIC || !list->present || index != 0)
        return 0;
    memcpy(data->guid, hid_guid, 16);
    data->flags = 1; /* SPINT_ACTIVE */
    return 1;
}

EXPORT int32_t SetupDiGetDeviceInterfaceDetail(device_list *list, interface_data *data, void *detail, int32_t detail_size, int32_t *required_size, void *device_info)
{
    int32_t size = 4 + (int32_t)sizeof unit_path;
    if (required_size)
        *required_size = size;
    if (!list || list->magic != LIST_MAGIC || !list->present || !detail || detail_size < size)
        return 0;
    memcpy((char *)detail + 4, unit_path, sizeof unit_path);
    return 1;
}

EXPORT int32_t SetupDiDestroyDeviceInfoList(device_list *list)
{
    if (!list || list->magic != LIST_MAGIC)
        return 0;
    list->magic = 0;
    free(list);
    return 1;
}

/* kernel32 */

EXPORT void *CreateFile(const char *name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t flags, void *template_file)
{
    if (!name || strcasecmp(name, unit_path) != 0 || !locked_present())
        return (void *)-1;
    unit_handle *unit = calloc(1, sizeof *unit);
    unit->magic = HANDLE_MAGIC;
    return unit;
}

/* Reads the next measurement line into the handle; 0 at the end of the file. */
static int next_measurement(unit_handle *unit)
{
    char *line = NULL;
    size_t capacity = 0;
    int found = 0;
    while (!found && getline(&line, &capacity, unit->measurements) != -1) {
        char *cursor = line, *end;
        long lag = strtol(cursor, &end, 10);
        if (end == cursor)
            continue; /* blank line */
        unit->lag = (int32_t)lag;
        unit->sample_count = 0;
        for (cursor = end;; cursor = end) {
            long sample = strtol(cursor, &end, 10);
            if (end == cursor || unit->sample_count == MAX_SAMPLES)
                break;
            unit->samples[unit->sample_count++] = (uint16_t)sample;
        }
        found = 1;
    }
    free(line);
    /* 28 samples a report, and one report for a measurement without samples. */
    unit->report_index = 0;
    unit->report_count = unit->sample_count ? (unit->sample_count + SAMPLES_PER_REPORT - 1) / SAMPLES_PER_REPORT : 1;
    return found;
}

/* Input reports: each measurement of the settings' file, from its start for each handle, as
   reports of lag, sample count, first sample index and 28 samples; one report a call. After the
   last, the call waits until the unit is unplugged, and then fails. It fails as well when a signal
   interrupts that wait, as a read that is cancelled does on Windows: Mono interrupts it so to stop
   the thread at exit (and its garbage collector's signals can too, with nothing left to send). */
EXPORT int32_t ReadFile(void *handle, unsigned char *buffer, int32_t length, int32_t *read, void *overlapped)
{
    unit_handle *unit = as_handle(handle);
    if (read)
        *read = 0;
    if (!unit)
        return 0;
    if (!unit->opened) {
        const char *path = setting("LAGTESTER_MEASUREMENTS", NULL);
        unit->measurements = path ? fopen(path, "r") : NULL;
        unit->opened = 1;
    }
    if (unit->report_index == unit->report_count) {
        if (!unit->measurements || !next_measurement(unit)) {
            while (locked_present())
                if (usleep(50000) != 0)
                    break;
            return 0;
        }
        usleep(MEASUREMENT_PAUSE_US);
    }
    unsigned char report[REPORT_LENGTH] = {0};
    int start = SAMPLES_PER_REPORT * unit->report_index++;
    for (int i = 0; i < 4; i++)
        report[1 + i] = (unsigned char)((uint32_t)unit->lag >> (8 * i));
    report[5] = unit->sample_count & 0xff;
    report[6] = unit->sample_count >> 8;
    report[7] = start & 0xff;
    report[8] = start >> 8;
    for (int i = 0; i < SAMPLES_PER_REPORT && start + i < unit->sample_count; i++) {
        report[9 + 2 * i] = unit->samples[start + i] & 0xff;
        report[10 + 2 * i] = unit->samples[start + i] >> 8;
    }
    int count = length < REPORT_LENGTH ? length : REPORT_LENGTH;
    memcpy(buffer, report, count);
    if (read)
        *read = count;
    return 1;
}

/* hid */

EXPORT void HidD_GetHidGuid(void *guid) { memcpy(guid, hid_guid, 16); }

typedef struct { int32_t size; uint16_t vendor_id, product_id, version; } hid_attributes;

EXPORT int32_t HidD_GetAttributes(void *handle, hid_attributes *attributes)
{
    if (!as_handle(handle))
        return 0;
    attributes->vendor_id = 0x1209;
    attributes->product_id = 0x0001;
    attributes->version = (uint16_t)strtol(setting("LAGTESTER_VERSION", "0x0405"), NULL, 0);
    return 1;
}

/* Copies the text into the buffer as UTF-16, as Windows hands HID strings. */
static int32_t hid_string(void *handle, uint16_t *buffer, int32_t length, const char *text)
{
    size_t count = strlen(text);
    if (!as_handle(handle) || (int32_t)(2 * (count + 1)) > length)
        return 0;
    for (size_t i = 0; i <= count; i++)
        buffer[i] = (unsigned char)text[i];
    return 1;
}

EXPORT int32_t HidD_GetManufacturerString(void *handle, uint16_t *buffer, int32_t length)
{
    return hid_string(handle, buffer, length, setting("LAGTESTER_MANUFACTURER", "Stand-in Electronics"));
}

EXPORT int32_t HidD_GetProductString(void *handle, uint16_t *buffer, int32_t length)
{
    return hid_string(handle, buffer, length, setting("LAGTESTER_PRODUCT", "4K Lag Tester"));
}

EXPORT int32_t HidD_GetSerialNumberString(void *handle, uint16_t *buffer, int32_t length)
{
    return hid_string(handle, buffer, length, setting("LAGTESTER_SERIAL", "LT4K000001"));
}

typedef struct { uint16_t usage, usage_page, input_length, output_length, feature_length, rest[27]; } hid_caps;
static const char preparsed_data[] = "stand-in preparsed data";

EXPORT int32_t HidD_GetPreparsedData(void *handle, void **data)
{
    if (!as_handle(handle))
        return 0;
    *data = (void *)preparsed_data;
    return 1;
}

EXPORT int32_t HidD_FreePreparsedData(void *data) { return data == preparsed_data; }

EXPORT int32_t HidP_GetCaps(void *data, hid_caps *caps)
{
    memset(caps, 0, sizeof *caps);
    caps->usage = 1;
    caps->usage_page = 0xff00;
    caps->input_length = caps->output_length = caps->feature_length = REPORT_LENGTH;
    return HIDP_STATUS_SUCCESS;
}

/* Feature reports reach the application firmware only while the unit is attached and has not
   left it for the bootloader. Call with unit_lock held. */
static int firmware_answers(void *handle, int32_t length)
{
    return as_handle(handle) && length >= REPORT_LENGTH && unit_present() && !unit_bootloaded;
}

EXPORT int32_t HidD_GetFeature(void *handle, unsigned char *buffer, int32_t length)
{
    pthread_mutex_lock(&unit_lock);
    int answers = firmware_answers(handle, length);
    if (answers) {
        memset(buffer, 0, length);
        buffer[1] = 0x02;
        buffer[2] = 0x02;
        buffer[3] = unit_mode & 0xff;
        buffer[4] = unit_mode >> 8;
        buffer[5] = (unsigned char)unit_slot;
        for (int i = 0; i < 20; i++) {
            buffer[7 + 2 * i] = unit_slots[unit_slot][i] & 0xff;
            buffer[8 + 2 * i] = unit_slots[unit_slot][i] >> 8;
        }
    }
    pthread_mutex_unlock(&unit_lock);
    return answers;
}

EXPORT int32_t HidD_SetFeature(void *handle, const unsigned char *buffer, int32_t length)
{
    static const unsigned char bootload[] = {0x00, 0xfa, 0xde, 0x00, 0xce};
    pthread_mutex_lock(&unit_lock);
    int answers = firmware_answers(handle, length);
    if (answers) {
        fprintf(stderr, "stand-in unit received:");
        for (int i = 0; i < length; i++)
            fprintf(stderr, " %02x", buffer[i]);
        fprintf(stderr, "\n");
        if (buffer[1] == 0x02 && buffer[2] == 0x01) {
            unit_mode = buffer[3];
        } else if (buffer[1] == 0x05 && buffer[2] == 0x01) {
            int slot = buffer[3] | buffer[4] << 8;
            if (slot < 256) {
                for (int i = 0; i < 20; i++)
                    unit_slots[slot][i] = buffer[5 + 2 * i] | buffer[6 + 2 * i] << 8;
                unit_slot = slot;
            }
        } else if (memcmp(buffer, bootload, sizeof bootload) == 0) {
            unit_bootloaded = 1;
        }
    }
    pthread_mutex_unlock(&unit_lock);
    return answers;
}

/* user32: notifications are registered, but the stand-in sends no messages. */

EXPORT void *RegisterDeviceNotification(void *recipient, const void *filter, int32_t flags)
{
    return malloc(1);
}

EXPORT int32_t UnregisterDeviceNotification(void *notification)
{
    free(notification);
    return notification != NULL;
}
