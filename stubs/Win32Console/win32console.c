/* Stand-in for the two Win32 calls StartpDocProClient makes to hide its console window
   (user32.dll ShowWindow, Kernel32 GetConsoleWindow). Mono sends those DllImports here through
   the dllmap in StartpDocProClient.exe.config. Linux has no console window to hide. */
#include <stdint.h>

/* No console window exists: the null handle. */
intptr_t GetConsoleWindow(void)
{
    return 0;
}

/* Nothing to show or hide: reports that the window was not visible before. */
int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    (void)hWnd;
    (void)nCmdShow;
    return 0;
}
