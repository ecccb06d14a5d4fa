/* Stands in for the Win32 gdi32 calls of DrawTools.FloodFill (LormeVik/src/WallPaperForm/
 * DrawAlgorithom.cs). There is no GDI here, so there is no flood fill: the calls return, the
 * "DIB section" is the picture's own bitmap last selected into a DC, and the paint bucket leaves
 * the picture as it was. Built with user32.c into libuser32.so by native.targets, mapped by App.config. */
#include <stddef.h>

static void *selected;

void *CreateCompatibleDC(void *hdc) { return (void *)1; }
int DeleteDC(void *hdc) { return 1; }
void *CreateSolidBrush(int color) { return (void *)2; }
int DeleteObject(void *obj) { return 1; }
int GdiFlush(void) { return 1; }
int GetPixel(void *hdc, int x, int y) { return -1; }
int ExtFloodFill(int hdc, int x, int y, int color, int type) { return 0; }
int BitBlt(void *dest, int x, int y, int w, int h, void *src, int xs, int ys, int rop) { return 1; }

/* Remembers the last bitmap selected (bitmap handles are pointers; the DC and brush handles above are small). */
void *SelectObject(void *hdc, void *obj)
{
	if ((size_t)obj > 0xFFFF)
		selected = obj;
	return NULL;
}

void *CreateDIBSection(int hdc, void *info, int usage, int bits, int section, int offset)
{
	return selected;
}
