/* Stand-in for the E1UC unit behind FTDI's libMPSSE.dll, ftd2xx.dll and ftcspi.dll (mapped to
 * this library by E1UC_DLL.dll.config). E1UC_BOARDS boards (default 1), each a stand-alone system
 * at card address 0: channel B (index 2k+1) carries the SPI register file, channel A (index 2k)
 * the bulk E1 records, with the register map that E1UC_DLL's Registers class decodes. */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define MAXBOARDS 8
#define RING 8000               /* replayed frames kept per stream */
#define BOUND 16000             /* capture frames per stream held before overrun */
#define RATE 8000.0             /* E1 frames a second per stream */

typedef struct {
    uint8_t name[4][4], stream[16], matrix[16], groom[32][4], b2, b3, spi_hi, spi_lo;
    uint16_t lowtide;
    int c2s_on, s2c_on, ns;                 /* ns: streams with data to USB */
    double c2s_t0, s2c_t0;
    uint64_t c2s_next, s2c_written, cyc[4]; /* records */
    uint8_t ring[4][RING][32];
    int ring_count[4], ring_head[4];
    uint64_t session, ring_session[4];  /* a stream's ring restarts with each replay into it */
    uint32_t rd_timeout, latency;
} board_t;

static board_t boards[MAXBOARDS];
static int nboards;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static void init(void)
{
    if (nboards) return;
    const char *env = getenv("E1UC_BOARDS");
    nboards = env ? atoi(env) : 1;
    if (nboards < 1) nboards = 1;
    if (nboards > MAXBOARDS) nboards = MAXBOARDS;
    for (int k = 0; k < nboards; k++) {
        board_t *b = &boards[k];
        b->b2 = 0x21;           /* 120 ohm, S2C empty */
        b->b3 = 0x11;           /* both FIFOs held in reset */
        b->lowtide = 0xFFFF;
        b->rd_timeout = 5000;
        b->latency = 16;
        for (int s = 0; s < 16; s++) {
            b->stream[s] = 0x0F;
            b->matrix[s] = s & 0x0F;
        }
        for (int t = 0; t < 32; t++) {
            b->groom[t][0] = 0x55;
            b->groom[t][1] = t;
            b->groom[t][2] = t;
        }
    }
}

/* A handle is the channel index plus one; index 2k is board k's channel A, 2k+1 its channel B. */
static board_t *board(void *h) { return &boards[(((intptr_t)h) - 1) / 2 % MAXBOARDS]; }
static uint64_t serial(int k) { return 0x0E1C5A0000000000ULL + k + 1; }

static void put32(uint8_t *o, uint32_t v)
{
    o[0] = v >> 24; o[1] = v >> 16; o[2] = v >> 8; o[3] = v;
}

/* Replay fill in records: written since S2C started, less what the streams have played out. */
static double fill(board_t *b)
{
    return b->s2c_written - (b->ns ? (now() - b->s2c_t0) * RATE * b->ns : 0);
}

static void lowtide_update(board_t *b)
{
    if (!b->s2c_on || !b->s2c_written) return;
    double f = fill(b);
    if (f <= 0) { f = 0; b->b2 |= 0x02; }   /* S2C underrun */
    if (f < b->lowtide) b->lowtide = (uint16_t)f;
}

/* Capture records ready; past the bound the oldest are dropped and overrun is set. */
static uint64_t c2s_ready(board_t *b)
{
    if (!b->c2s_on || !b->ns) return 0;
    uint64_t made = (uint64_t)((now() - b->c2s_t0) * RATE) * b->ns, ready = made - b->c2s_next;
    if (ready > (uint64_t)BOUND * b->ns) {
        b->c2s_next = made - (uint64_t)BOUND * b->ns;
        b->b2 |= 0x08;
        ready = (uint64_t)BOUND * b->ns;
    }
    return ready;
}

/* Direction bit 1 with the S2C reset released replays; bit 0 with the C2S reset released captures. */
static void update_state(board_t *b)
{
    int ns = 0, s2c = (b->b2 & 0x40) && !(b->b3 & 0x01), c2s = !(b->b2 & 0x40) && !(b->b3 & 0x10);
    for (int s = 0; s < 4; s++) ns += (b->stream[s] & 0x10) != 0;
    if (s2c && !b->s2c_on) b->session++;
    if (s2c && (!b->s2c_on || ns != b->ns)) { b->s2c_t0 = now(); b->s2c_written = 0; }
    if (c2s && (!b->c2s_on || ns != b->ns)) { b->c2s_t0 = now(); b->c2s_next = 0; }
    b->s2c_on = s2c; b->c2s_on = c2s; b->ns = ns;
}

static void reg_read(board_t *b, int k, unsigned a, uint8_t *o)
{
    memset(o, 0, 4);
    if (a == 0) put32(o, 0x000E1001);
    else if (a == 1) put32(o, 0x00020003);
    else if (a == 2) put32(o, (uint32_t)serial(k));
    else if (a == 3) put32(o, (uint32_t)(serial(k) >> 32));
    else if (a == 4) {
        lowtide_update(b);
        o[0] = ((int64_t)(now() / 0.6) & 1) ? 0x80 : 0;    /* heartbeat, about 1 Hz */
        o[1] = 0x04;                                        /* stand-alone, address 0 */
        o[2] = b->b2 & 0xFA;
        if (b->ns && c2s_ready(b) >= (uint64_t)BOUND * b->ns) o[2] |= 0x04;   /* C2S full */
        if (!b->s2c_on || fill(b) <= 0) o[2] |= 0x01;
        o[3] = b->b3;
    }
    else if (a >= 5 && a <= 8) memcpy(o, b->name[a - 5], 4);
    else if (a == 9) { lowtide_update(b); o[2] = b->lowtide >> 8; o[3] = b->lowtide; }
    else if (a >= 0x10 && a < 0x20) { o[2] = b->stream[a & 0x0F]; o[3] = a & 0x0F; }
    else if (a >= 0x200 && a < 0x210) { o[2] = b->matrix[a & 0x0F]; o[3] = a & 0x0F; }
    else if (a >= 0x300 && a < 0x320) memcpy(o, b->groom[a & 0x1F], 4);
    else if (a >= 0x800 && a < 0x810) {
        uint8_t s = b->stream[a & 0x0F];
        o[2] = s & 0x0F;
        o[3] = (s & 0x20) ? 0x10 : 0x01;                    /* LOS while the output is disabled */
    }
}

static void reg_write(board_t *b, unsigned a, const uint8_t *in)
{
    if (a == 4) {
        /* b0 and b1 are read-only; overrun (bit 3) and underrun (bit 1) clear when written 0 */
        b->b2 = (in[2] & 0xF0) | (b->b2 & in[2] & 0x0A) | (b->b2 & 0x05);
        b->b3 = in[3];
        update_state(b);
    }
    else if (a >= 5 && a <= 8) memcpy(b->name[a - 5], in, 4);
    else if (a == 9) b->lowtide = (in[2] << 8) | in[3];
    else if (a >= 0x10 && a < 0x20) { b->stream[a & 0x0F] = in[2]; update_state(b); }
    else if (a >= 0x200 && a < 0x210) b->matrix[a & 0x0F] = in[2] & 0x8F;
    else if (a >= 0x300 && a < 0x320) memcpy(b->groom[a & 0x1F], in, 4);
}

/* ---- enumeration and opening ---- */
uint32_t SPI_GetNumChannels(uint32_t *n)
{
    pthread_mutex_lock(&mu); init(); *n = 2 * nboards; pthread_mutex_unlock(&mu);
    return 0;
}

uint32_t FT_GetDeviceInfoDetail(uint32_t i, uint32_t *flags, uint32_t *type, uint32_t *id,
                                uint32_t *loc, char *sn, char *desc, void **h)
{
    init();
    if (i >= 2u * nboards) return 2;
    *flags = 0; *type = 6; *id = 0x04036010; *loc = 0x100 + i; *h = 0;
    snprintf(sn, 16, "E1UC%04u%c", i / 2, i & 1 ? 'B' : 'A');
    snprintf(desc, 64, "E1UC %u %c", i / 2, i & 1 ? 'B' : 'A');
    return 0;
}

uint32_t SPI_GetHiSpeedDeviceNameLocIDChannel(uint32_t i, char *name, uint32_t namesz, uint32_t *loc,
                                              char *chan, uint32_t chansz, uint32_t *type)
{
    init();
    if (i >= 2u * nboards) return 2;
    snprintf(name, namesz, "E1UC %u", i / 2);
    snprintf(chan, chansz, "%c", i & 1 ? 'B' : 'A');
    *loc = 0x100 + i; *type = 6;
    return 0;
}

static uint32_t open_index(uint32_t i, void **h)
{
    pthread_mutex_lock(&mu); init(); pthread_mutex_unlock(&mu);
    if (i >= 2u * nboards) return 2;
    *h = (void *)(intptr_t)(i + 1);
    return 0;
}

uint32_t SPI_OpenChannel(uint32_t i, void **h) { return open_index(i, h); }
uint32_t FT_Open(uint32_t i, void **h) { return open_index(i, h); }
uint32_t SPI_InitChannel(void *h, void *cfg) { return 0; }
uint32_t SPI_CloseChannel(void *h) { return 0; }
uint32_t SPI_ChangeCS(void *h, uint32_t cfg) { return 0; }
uint32_t FT_Close(void *h) { return 0; }
uint32_t FT_SetDataCharacteristics(void *h, uint8_t w, uint8_t s, uint8_t p) { return 0; }

uint32_t FT_SetTimeouts(void *h, uint32_t rd, uint32_t wr)
{
    pthread_mutex_lock(&mu); board(h)->rd_timeout = rd; pthread_mutex_unlock(&mu);
    return 0;
}

uint32_t FT_SetLatencyTimer(void *h, uint8_t t)
{
    pthread_mutex_lock(&mu); board(h)->latency = t; pthread_mutex_unlock(&mu);
    return 0;
}

uint32_t FT_GetLatencyTimer(void *h, uint32_t *t)
{
    pthread_mutex_lock(&mu); *t = board(h)->latency; pthread_mutex_unlock(&mu);
    return 0;
}

/* ---- SPI: a 16-bit address (bit 15 = write), then a 32-bit read or write ---- */
uint32_t SPI_Write(void *h, uint8_t *buf, uint32_t bits, uint32_t *done, uint32_t opt)
{
    pthread_mutex_lock(&mu);
    board_t *b = board(h);
    if (bits == 16) { b->spi_hi = buf[0]; b->spi_lo = buf[1]; }
    else if (bits == 32 && (b->spi_hi & 0x80)) reg_write(b, ((b->spi_hi & 0x7F) << 8) | b->spi_lo, buf);
    *done = bits;
    pthread_mutex_unlock(&mu);
    return 0;
}

uint32_t SPI_Read(void *h, uint8_t *buf, uint32_t bits, uint32_t *done, uint32_t opt)
{
    pthread_mutex_lock(&mu);
    board_t *b = board(h);
    if (bits == 32) reg_read(b, b - boards, ((b->spi_hi & 0x7F) << 8) | b->spi_lo, buf);
    *done = bits;
    pthread_mutex_unlock(&mu);
    return 0;
}

/* ---- bulk data on channel A ---- */
uint32_t FT_GetQueueStatus(void *h, uint32_t *n)
{
    pthread_mutex_lock(&mu);
    *n = (((intptr_t)h - 1) & 1) ? 0 : (uint32_t)(c2s_ready(board(h)) * 40);
    pthread_mutex_unlock(&mu);
    return 0;
}

uint32_t FT_ResetDevice(void *h)
{
    pthread_mutex_lock(&mu);
    board_t *b = board(h);
    b->c2s_next += c2s_ready(b);
    pthread_mutex_unlock(&mu);
    return 0;
}

uint32_t FT_Write(void *h, uint8_t *buf, uint32_t n, uint32_t *written)
{
    static const uint8_t sync[7] = { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xC0 };
    pthread_mutex_lock(&mu);
    board_t *b = board(h);
    if (b->s2c_on) {
        lowtide_update(b);
        for (uint32_t i = 0; i + 40 <= n; i += 40) {
            uint8_t *r = buf + i, s = r[7] & 0x0F;
            if (memcmp(r, sync, 7) || s > 3) continue;
            if (b->ring_session[s] != b->session) {
                b->ring_session[s] = b->session;
                b->ring_count[s] = b->ring_head[s] = 0;
            }
            memcpy(b->ring[s][b->ring_head[s]], r + 8, 32);
            b->ring_head[s] = (b->ring_head[s] + 1) % RING;
            if (b->ring_count[s] < RING) b->ring_count[s]++;
            b->s2c_written++;
        }
    }
    *written = n;
    pthread_mutex_unlock(&mu);
    return 0;
}

/* Records interleaved by stream; each output carries the frames last replayed into its matrix
 * source, cycling, or a generated frame when none were. */
static void emit(board_t *b, uint8_t *r)
{
    int en[4], ns = 0;
    for (int s = 0; s < 4; s++) if (b->stream[s] & 0x10) en[ns++] = s;
    uint64_t frame = b->c2s_next / ns;
    int s = en[b->c2s_next % ns], src = b->matrix[s] & 0x0F;
    memset(r, 0x55, 6); r[6] = 0xC0; r[7] = s;
    if (!(b->matrix[s] & 0x80) && src < 4 && b->ring_count[src])
        memcpy(r + 8, b->ring[src][b->cyc[s]++ % b->ring_count[src]], 32);
    else {
        memset(r + 9, (uint8_t)frame, 31);
        r[8] = (frame & 1) ? 0x40 : 0x9B;
    }
    b->c2s_next++;
}

uint32_t FT_Read(void *h, uint8_t *buf, uint32_t n, uint32_t *got)
{
    double deadline = 0;
    uint64_t want = n / 40;
    for (;;) {
        pthread_mutex_lock(&mu);
        board_t *b = board(h);
        if (!deadline) deadline = now() + b->rd_timeout / 1000.0;
        uint64_t ready = c2s_ready(b);
        if (ready >= want || now() >= deadline) {
            if (ready > want) ready = want;
            for (uint64_t i = 0; i < ready; i++) emit(b, buf + i * 40);
            *got = (uint32_t)(ready * 40);
            pthread_mutex_unlock(&mu);
            return 0;
        }
        pthread_mutex_unlock(&mu);
        usleep(2000);
    }
}
