/* Stands in for user32.dll's SendMessageA, which the mplex log window sends to scroll its text
   to the end. Mono's own text box has no window message for that here, so nothing is done. */
#include <stdint.h>

int SendMessageA(intptr_t hWnd, int wMsg, int wParam, int lParam)
{
	(void) hWnd; (void) wMsg; (void) wParam; (void) lParam;
	return 0;
}
