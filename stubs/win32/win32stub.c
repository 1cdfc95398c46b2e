/* Stand-in for the Windows DLL entry points (user32.dll, shell32.dll) that the programs call.
 * Under Mono each program's App.config maps those DLL names to this library (libwin32stub.so),
 * which holds only the entry points the code calls. There is no Windows desktop here, so each
 * one reports success and does nothing. */
#include <stdint.h>

int SetProcessDPIAware(void) { return 1; }

int SetForegroundWindow(intptr_t hWnd) { (void)hWnd; return 1; }

intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wp, intptr_t lp) {
   (void)hWnd; (void)msg; (void)wp; (void)lp;
   return 0;
}

void SHAddToRecentDocs(int flags, const char *file) { (void)flags; (void)file; }
