/* Stand-in for the Windows user32.dll and gdi32.dll functions that Vector.UtilityFunctions
 * imports (see Vector.UtilityFunctions.dll.config, which maps both DLLs here under Mono).
 * A "device context" is a 1 x 1 libgdiplus bitmap with its graphics; the selected font is the
 * GpFont that Mono's Font.ToHfont() hands out, so GetTextExtentPoint32 really measures the text.
 * SendMessage and EnableWindow address native Windows controls that have no counterpart here. */
#include <stdlib.h>
#include <string.h>

typedef struct { int cx; int cy; } SIZE;
typedef struct { float X, Y, Width, Height; } RectF;
typedef struct { void *bitmap; void *graphics; void *font; } DC;

extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
extern int GdipGetImageGraphicsContext(void *image, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
extern int GdipDisposeImage(void *image);
extern int GdipStringFormatGetGenericTypographic(void **format);
extern int GdipDeleteStringFormat(void *format);
extern int GdipMeasureString(void *graphics, const unsigned short *text, int length, void *font,
	const RectF *layout, void *format, RectF *box, int *codepoints, int *lines);

#define PixelFormat32bppARGB 0x26200A

void *GetDC(void *hwnd)
{
	DC *dc = calloc(1, sizeof(DC));
	GdipCreateBitmapFromScan0(1, 1, 0, PixelFormat32bppARGB, NULL, &dc->bitmap);
	GdipGetImageGraphicsContext(dc->bitmap, &dc->graphics);
	return dc;
}

int ReleaseDC(void *hwnd, void *hdc)
{
	DC *dc = hdc;
	GdipDeleteGraphics(dc->graphics);
	GdipDisposeImage(dc->bitmap);
	free(dc);
	return 1;
}

void *SelectObject(void *hdc, void *object)
{
	DC *dc = hdc;
	void *old = dc->font;
	dc->font = object;
	return old;
}

/* The font belongs to its managed Font object, so nothing is freed here. */
int DeleteObject(void *object)
{
	return 1;
}

/* Mono passes the string as UTF-8; count is its length in characters. */
int GetTextExtentPoint32(void *hdc, const char *text, int count, SIZE *size)
{
	DC *dc = hdc;
	unsigned short *wide = calloc(count + 1, sizeof(unsigned short));
	const unsigned char *p = (const unsigned char *)text;
	int n = 0;
	while (*p && n < count) {
		unsigned int c = *p++;
		if (c >= 0xE0 && p[0] && p[1]) { c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
		else if (c >= 0xC0 && p[0]) { c = ((c & 0x1F) << 6) | (p[0] & 0x3F); p += 1; }
		wide[n++] = (unsigned short)c;
	}
	RectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
	void *format = NULL;
	GdipStringFormatGetGenericTypographic(&format);
	int ok = dc->font != NULL && n > 0 &&
		GdipMeasureString(dc->graphics, wide, n, dc->font, &layout, format, &box, NULL, NULL) == 0;
	GdipDeleteStringFormat(format);
	free(wide);
	size->cx = ok ? (int)(box.Width + 0.999f) : 0;
	size->cy = ok ? (int)(box.Height + 0.999f) : 0;
	return 1;
}

void *SendMessage(void *hwnd, unsigned int msg, void *wparam, void *lparam)
{
	return NULL;
}

int EnableWindow(void *hwnd, int enable)
{
	return 1;
}
