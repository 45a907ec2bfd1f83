/*
 * Stand-in for Windows' user32.dll, which Linux lacks: the window manager calls that
 * src/OwnerDataListView/Win32/NativeMethods.cs imports, and nothing else. It draws nothing and
 * answers as Windows does on success. The test build compiles it with gcc into libuser32.so
 * beside the assemblies, where mono looks for user32.dll.
 */
#include <stdint.h>

#define LVM_INSERTCOLUMNA 0x101B

static void *focus = 0; /* the window that has the keyboard focus */

intptr_t SendMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	/* A new column answers its index; the other messages answer TRUE */
	if (msg == LVM_INSERTCOLUMNA)
		return wParam;
	return 1;
}

int MoveWindow(void *hWnd, int x, int y, int width, int height, int repaint)
{
	return 1;
}

/* Answers the window that had the focus before */
void *SetFocus(void *hWnd)
{
	void *previous = focus;
	focus = hWnd;
	return previous;
}
