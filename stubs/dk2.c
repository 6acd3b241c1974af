/* Stand-in for the licence dongle driver (dk2win32.dll, dk2win64.dll, rdusn32.dll; mapped by
 * E1UCApp.exe.config). The driver is installed and no dongle is ever found, so capture and replay
 * stay locked; nothing here changes that. */
#include <stdint.h>

int DK2DriverInstalled(void) { return 1; }
uint16_t FindDK2(uint8_t *id, uint8_t *key) { return 0; }
void DK2ReadMemory(uint16_t reg, uint8_t *id, uint16_t seed, uint16_t addr, uint8_t *buf, uint16_t n) { }
int DK2Success(void) { return 0; }
uint32_t DK2GetLastError(void) { return 1; }
