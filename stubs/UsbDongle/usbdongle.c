/* Stand-in for the USB CAN dongle and the devices on its bus: the parts of setupapi.dll,
   kernel32 CreateFile and winusb.dll that src/DeviceManagement.cs and src/WinUsbCommunications.cs
   call, mapped to this library under Mono by <dllmap> (see src/App.config).
   Frames are 4 id bytes (most significant first), 1 length byte and up to 8 data bytes.
   Devices: USBDONGLE_DEVICES="HHH:UUU[:compat[:hw[:password]]],..." (hex), default "100:001",
   read at each connection (a changed list starts empty). A device keeps the project zip of the last
   configuration pushed to it (the V2_BLOCK_ZIP_CONFIG block of its image, see src/Serialise.cs) and
   sends it back on readback, as the program's pull expects.
   USBDONGLE_UNPLUGGED=FILE: while FILE exists the dongle is unplugged (not listed, not opened, its
   reads and writes fail). */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define OK 0xBE
#define ERR 0xBF
static const uint8_t guid[16] = {0xED, 0x69, 0xAA, 0xAB, 0x9D, 0x25, 0x30, 0x4D, 0x9F, 0xC9, 0x65, 0x66, 0x6B, 0x35, 0x5C, 0xF6};
static const char path[] = "\\\\?\\usb#vid_04d8&pid_0053#dongle#{abaa69ed-259d-4d30-9fc9-65666b355cf6}";

typedef struct { uint8_t b[13]; struct timespec ready; } frame;
typedef struct {
	uint32_t addr, pw, key, size, got, blk, stored_len;
	uint16_t hid;
	uint8_t compat, hw, passok, blkdone, *buf, *stored;
	int8_t ox, oy, oz;
} device;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
static frame *q;
static size_t qhead, qlen, qcap;
static device devs[16];
static int ndevs;
static char *loaded;
static intptr_t current, generation;

static int unplugged(void)
{
	const char *f = getenv("USBDONGLE_UNPLUGGED");
	return f && *f && !access(f, F_OK);
}

static void load_devices(void)
{
	const char *s = getenv("USBDONGLE_DEVICES");
	if (!s || !*s) s = "100:001";
	if (loaded && !strcmp(loaded, s)) return;
	free(loaded); loaded = strdup(s);
	for (ndevs = 0; *s && ndevs < 16;) {
		unsigned h = 0, u = 0, c = 0, hw = 0, pw = 0;
		if (sscanf(s, "%x:%x:%x:%x:%x", &h, &u, &c, &hw, &pw) < 2) break;
		device *d = &devs[ndevs++];
		memset(d, 0, sizeof *d);
		d->hid = h & 0xFFF; d->addr = (h & 0xFFF) << 12 | (u & 0xFFF);
		d->compat = c; d->hw = hw; d->pw = pw;
		while (*s && *s++ != ',') ;
	}
}

static void reply(uint32_t id, int n, const uint8_t *data)
{
	if (qhead + qlen == qcap) {
		if (qhead) { memmove(q, q + qhead, qlen * sizeof *q); qhead = 0; }
		else q = realloc(q, (qcap = qcap * 2 + 64) * sizeof *q);
	}
	frame *f = &q[qhead + qlen++];
	memset(f, 0, sizeof *f);
	for (int i = 0; i < 4; i++) f->b[i] = id >> (24 - 8 * i);
	f->b[4] = n;
	memcpy(f->b + 5, data, n);
	/* about 2 ms for the frame to cross the bus and come back */
	clock_gettime(CLOCK_MONOTONIC, &f->ready);
	f->ready.tv_nsec += 2000000;
	if (f->ready.tv_nsec >= 1000000000) { f->ready.tv_sec++; f->ready.tv_nsec -= 1000000000; }
	pthread_cond_broadcast(&cv);
}

static void ack(device *d, uint8_t r) { uint8_t b[2] = {1, r}; reply(0x05000000 | d->addr, 2, b); }
static uint32_t u32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

static void take(device *d, const uint8_t *p, int n)
{
	uint32_t left = (d->size - d->got < 512 - d->blk) ? d->size - d->got : 512 - d->blk;
	if (n > (int)left) n = left;
	if (d->buf && n > 0) memcpy(d->buf + d->got, p, n);
	d->got += n; d->blk += n;
	if (!d->blkdone && (d->blk == 512 || d->got == d->size)) { d->blkdone = 1; ack(d, OK); }
}

/* Takes the project zip out of an upload: images (data, then the plain 60-byte descriptor "HCDKEY::",
   name, HID, ..., type at 46, encryption seed at 56, then the image's CRC) follow each other. The
   image of this device's HID, else the last one, is decrypted (Utilities.encryptBytes: one generator
   step per word after a first, over all but the last 64 bytes) and its blocks (id | length in words)
   are walked. A firmware upload holds no configuration and leaves the zip in place. */
static void keep_zip(device *d, uint8_t *buf, uint32_t len)
{
	uint32_t start = 0, img = 0, end = 0;
	for (uint32_t p = 0; p + 64 <= len; p += 4)
		if (!memcmp(buf + p, "HCDKEY::", 8)) {
			if (buf[p + 46] == 4 && (!end || (u32(buf + end - 28) & 0xFFF) != d->hid)) { img = start; end = p + 60; }
			start = p + 64;
			p += 60;
		}
	if (!end) return;
	uint32_t seed = u32(buf + end - 4) * 1664525u + 1013904223u;
	for (uint32_t p = img; p + 64 < end; p += 4) {
		seed = seed * 1664525u + 1013904223u;
		uint32_t w = u32(buf + p) ^ seed;
		memcpy(buf + p, &w, 4);
	}
	for (uint32_t p = img, n; p + 4 <= end - 60; p += n * 4) {
		uint32_t w = u32(buf + p);
		if (!(n = w & 0xFFFFF) || p + n * 4 > end - 60) return;
		if ((w & 0xFFF00000) == 0xB0600000) {
			free(d->stored);
			d->stored = malloc(n * 4);
			memcpy(d->stored, buf + p + 4, d->stored_len = n * 4 - 4);
			return;
		}
	}
}

static void readback(device *d)
{
	uint8_t b[8] = {0x40, d->stored_len >> 16, d->stored_len >> 8, d->stored_len};
	uint32_t pos = 4 < d->stored_len ? 4 : d->stored_len, seq = 0x21;
	memcpy(b + 4, d->stored, pos);
	reply(0x05000000 | d->addr, 8, b);
	while (pos < d->stored_len) {
		memset(b, 0, 8);
		b[0] = seq;
		seq = seq == 0x2F ? 0x20 : seq + 1;
		int n = d->stored_len - pos < 7 ? d->stored_len - pos : 7;
		memcpy(b + 1, d->stored + pos, n);
		pos += n;
		reply(0x05000000 | d->addr, 8, b);
	}
}

static void device_frame(device *d, int dlc, const uint8_t *p)
{
	uint32_t v = dlc >= 6 ? u32(p + 2) : 0;
	switch (p[0] & 0xF0) {
	case 0x10: /* first frame of a block: 0x12 0x01 HCMD_UpdateData + 5 bytes */
		if (!d->passok || !d->buf) { ack(d, ERR); return; }
		d->blk = 0; d->blkdone = 0;
		{ uint8_t fc[3] = {0x30, 0, 0}; reply(0x05000000 | d->addr, 3, fc); }
		take(d, p + 3, dlc - 3);
		return;
	case 0x20:
		take(d, p + 1, dlc - 1);
		return;
	}
	switch (p[1]) {
	case 0xB1: /* begin */
		free(d->buf); d->buf = NULL; d->size = d->got = 0; d->passok = d->pw == 0;
		break;
	case 0xB3: /* size */
		if (v > 0x100000) { ack(d, ERR); return; }
		free(d->buf); d->buf = calloc(1, v + 8); d->size = v; d->got = 0;
		break;
	case 0xB4: /* key */
		d->key = v;
		break;
	case 0xB7: /* password, XORed with one step of the key's generator */
		if (d->pw && (v ^ (d->key * 1664525u + 1013904223u)) != d->pw) { ack(d, ERR); return; }
		d->passok = 1;
		break;
	case 0xB6: /* end: keeps the project zip of a complete upload */
		if (d->got && d->got < d->size) { ack(d, ERR); return; }
		if (d->got) { keep_zip(d, d->buf, d->size); d->got = 0; }
		break;
	case 0xBC: /* readback */
		if (d->stored) readback(d); /* nothing held: no answer, the program times out */
		return;
	}
	ack(d, OK); /* also 0xB0 identify and 0xB2 load address */
}

static void bus_frame(uint32_t id, int dlc, const uint8_t *p)
{
	for (int i = 0; i < ndevs; i++) {
		device *d = &devs[i];
		if (id == 0x1F100000) { /* discovery: firmware, boot, status, compat, HID with hardware version */
			uint8_t b[8] = {0x10, 0x01, 0x10, 0x01, 0, d->compat, d->hid, d->hw << 4 | d->hid >> 8};
			reply(0x1F000000 | d->addr, 8, b);
		} else if ((id >> 24) == 0x1A && (id & 0xFFF) == d->hid && dlc >= 2) { /* matrix calibration */
			int8_t x = 3, y = -2, z = 19;
			if (p[1] == 0x35) { d->ox = x; d->oy = y; d->oz = z - 21; }
			uint8_t b[7] = {p[1] == 0x35 ? 1 : 6, p[1], 0, x - d->ox, y - d->oy, z - d->oz, 24};
			reply(0x1B000000 | d->addr, p[1] == 0x35 ? 2 : 7, b);
		} else if ((id >> 24) == 0x04 && (id & 0xFFFFFF) == d->addr && dlc >= 2) {
			device_frame(d, dlc, p);
		}
	}
}

intptr_t SetupDiGetClassDevs(const void *g, void *e, void *w, int f) { return 1; }
int SetupDiDestroyDeviceInfoList(intptr_t set) { return 1; }
int SetupDiEnumDeviceInterfaces(intptr_t set, void *info, const void *g, int index, void *data) { return index == 0 && !memcmp(g, guid, 16) && !unplugged(); }

int SetupDiGetDeviceInterfaceDetail(intptr_t set, void *data, uint8_t *detail, int size, int *required, void *info)
{
	*required = 4 + sizeof path;
	if (!detail || size < *required) return 0;
	memcpy(detail + 4, path, sizeof path);
	return 1;
}

intptr_t CreateFile(const char *name, unsigned access, int share, void *sec, int disp, int flags, void *tmpl)
{
	return strcmp(name, path) || unplugged() ? -1 : 0x5AFE;
}

int WinUsb_Initialize(intptr_t file, intptr_t *handle)
{
	if (file != 0x5AFE) return 0;
	pthread_mutex_lock(&mu);
	load_devices();
	*handle = current = ++generation;
	qhead = qlen = 0;
	pthread_cond_broadcast(&cv);
	pthread_mutex_unlock(&mu);
	return 1;
}

int WinUsb_Free(intptr_t handle)
{
	pthread_mutex_lock(&mu);
	if (handle == current) current = 0;
	pthread_cond_broadcast(&cv);
	pthread_mutex_unlock(&mu);
	return 1;
}

typedef struct { int type; uint8_t id; uint16_t max; uint8_t interval; } pipe_info;

int WinUsb_QueryPipe(intptr_t handle, uint8_t alt, uint8_t index, pipe_info *info)
{
	if (index > 1) return 0;
	info->type = 2; info->id = index ? 0x01 : 0x81; info->max = 64; info->interval = 0;
	return 1;
}

int WinUsb_SetPipePolicy(intptr_t handle, uint8_t pipe, unsigned policy, unsigned len, void *value) { return 1; }

/* Blocks for the next frame; after 200 ms of silence it ends with an empty transfer. */
int WinUsb_ReadPipe(intptr_t handle, uint8_t pipe, uint8_t *buf, unsigned len, unsigned *done, void *ov)
{
	struct timespec t;
	clock_gettime(CLOCK_REALTIME, &t);
	t.tv_nsec += 200000000;
	if (t.tv_nsec >= 1000000000) { t.tv_sec++; t.tv_nsec -= 1000000000; }
	pthread_mutex_lock(&mu);
	while (handle == current && !qlen)
		if (pthread_cond_timedwait(&cv, &mu, &t)) break;
	int ok = handle == current && !unplugged();
	*done = 0;
	if (ok && qlen) {
		frame f = q[qhead++];
		qlen--;
		pthread_mutex_unlock(&mu);
		clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &f.ready, NULL);
		*done = len < 13 ? len : 13;
		memcpy(buf, f.b, *done);
		return 1;
	}
	pthread_mutex_unlock(&mu);
	return ok;
}

int WinUsb_WritePipe(intptr_t handle, uint8_t pipe, const uint8_t *buf, unsigned len, unsigned *done, void *ov)
{
	pthread_mutex_lock(&mu);
	int ok = handle == current && len >= 5 && !unplugged();
	if (ok) bus_frame(u32((const uint8_t[]){buf[3], buf[2], buf[1], buf[0]}), buf[4] > len - 5 ? len - 5 : buf[4], buf + 5);
	pthread_mutex_unlock(&mu);
	*done = ok ? len : 0;
	return ok;
}
