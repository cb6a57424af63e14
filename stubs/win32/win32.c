/* Stand-in for the Windows DLLs (user32, gdi32, kernel32, shell32) that the project's DllImports name.
   Built by stubs/Borland.Vcl into lib<name>.dll.so. No real windows: geometry is real math, drawing
   draws nothing and succeeds, SendMessage reaches the managed window procedure that the VCL stand-in
   registers, PostMessage queues for PeekMessage. */
#include <stdint.h>
#include <string.h>
#include <time.h>

typedef struct { int32_t Left, Top, Right, Bottom; } RECT;
typedef struct { int32_t X, Y; } POINT;
typedef struct { uint32_t hwnd, message; int32_t wParam, lParam; uint32_t time; POINT pt; } MSG;
typedef struct { uint32_t cbSize, fMask; int32_t nMin, nMax; uint32_t nPage; int32_t nPos, nTrackPos; } SCROLLINFO;
typedef int32_t (*WNDPROC)(uint32_t hwnd, uint32_t msg, int32_t wParam, int32_t lParam);

#define MAXWND 4096
#define MAXQUEUE 1024
#define WS_VSCROLL 0x00200000
#define WS_HSCROLL 0x00100000
#define SIF_RANGE 1
#define SIF_PAGE 2
#define SIF_POS 4
#define SIF_TRACKPOS 16

static WNDPROC wndproc;
static MSG queue[MAXQUEUE];
static int queued;
static uint32_t capture, focus;
static struct { uint32_t hwnd; int32_t style; SCROLLINFO bars[2]; } windows[MAXWND];

static int slot(uint32_t hwnd)
{
    int i, free = -1;
    for (i = 0; i < MAXWND; i++) {
        if (windows[i].hwnd == hwnd) return i;
        if (free < 0 && windows[i].hwnd == 0) free = i;
    }
    if (free >= 0) { memset(&windows[free], 0, sizeof windows[free]); windows[free].hwnd = hwnd; }
    return free;
}

/* the VCL stand-in's hooks */
void StubSetWndProc(WNDPROC proc) { wndproc = proc; }
void StubDestroyWindow(uint32_t hwnd) { int i = slot(hwnd); if (i >= 0) windows[i].hwnd = 0; }

/* geometry */
int32_t SetRect(RECT *r, int32_t l, int32_t t, int32_t rt, int32_t b) { r->Left = l; r->Top = t; r->Right = rt; r->Bottom = b; return 1; }
int32_t InflateRect(RECT *r, int32_t dx, int32_t dy) { r->Left -= dx; r->Top -= dy; r->Right += dx; r->Bottom += dy; return 1; }
int32_t OffsetRect(RECT *r, int32_t dx, int32_t dy) { r->Left += dx; r->Top += dy; r->Right += dx; r->Bottom += dy; return 1; }

int32_t GetSystemMetrics(int32_t index)
{
    switch (index) {
    case 0: return 1024;  /* SM_CXSCREEN */
    case 1: return 768;   /* SM_CYSCREEN */
    case 2: return 17;    /* SM_CXVSCROLL */
    case 3: return 17;    /* SM_CYHSCROLL */
    case 4: return 19;    /* SM_CYCAPTION */
    case 5: case 6: return 1; /* SM_CXBORDER, SM_CYBORDER */
    case 7: case 8: return 3; /* SM_CXDLGFRAME, SM_CYDLGFRAME */
    case 9: return 17;    /* SM_CYVTHUMB */
    case 10: return 17;   /* SM_CXHTHUMB */
    case 11: case 12: return 32; /* SM_CXICON, SM_CYICON */
    case 13: case 14: return 32; /* SM_CXCURSOR, SM_CYCURSOR */
    case 15: return 19;   /* SM_CYMENU */
    case 20: return 17;   /* SM_CYVSCROLL */
    case 21: return 17;   /* SM_CXHSCROLL */
    case 32: case 33: return 4; /* SM_CXFRAME, SM_CYFRAME */
    case 36: case 37: return 4; /* SM_CXDOUBLECLK, SM_CYDOUBLECLK */
    case 45: case 46: return 2; /* SM_CXEDGE, SM_CYEDGE */
    case 49: case 50: return 16; /* SM_CXSMICON, SM_CYSMICON */
    case 68: case 69: return 4; /* SM_CXDRAG, SM_CYDRAG */
    case 75: return 1;    /* SM_MOUSEWHEELPRESENT */
    default: return 0;
    }
}

uint32_t GetTickCount(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)(ts.tv_sec * 1000u + ts.tv_nsec / 1000000u);
}

/* messages */
int32_t SendMessage(uint32_t hwnd, uint32_t msg, int32_t w, int32_t l) { return wndproc ? wndproc(hwnd, msg, w, l) : 0; }

int32_t PostMessage(uint32_t hwnd, uint32_t msg, int32_t w, int32_t l)
{
    if (queued == MAXQUEUE) return 0;
    queue[queued].hwnd = hwnd; queue[queued].message = msg; queue[queued].wParam = w; queue[queued].lParam = l;
    queue[queued].time = GetTickCount(); queue[queued].pt.X = queue[queued].pt.Y = 0;
    queued++;
    return 1;
}

void PostQuitMessage(int32_t code) { PostMessage(0, 18 /* WM_QUIT */, code, 0); }

int32_t PeekMessage(MSG *m, uint32_t hwnd, uint32_t min, uint32_t max, uint32_t remove)
{
    int i;
    for (i = 0; i < queued; i++) {
        MSG *q = &queue[i];
        if (hwnd && q->hwnd != hwnd) continue;
        if ((min || max) && (q->message < min || q->message > max)) continue;
        *m = *q;
        if (remove & 1) { memmove(q, q + 1, (queued - i - 1) * sizeof(MSG)); queued--; }
        return 1;
    }
    memset(m, 0, sizeof *m);
    return 0;
}

/* windows: styles, scroll bars, capture and focus */
int32_t GetWindowLong(uint32_t hwnd, int32_t index) { int i = slot(hwnd); return (index == -16 && i >= 0) ? windows[i].style : 0; }
int32_t SetWindowLong(uint32_t hwnd, int32_t index, int32_t value)
{
    int i = slot(hwnd), old = 0;
    if (index == -16 && i >= 0) { old = windows[i].style; windows[i].style = value; }
    return old;
}

int32_t ShowScrollBar(uint32_t hwnd, int32_t bar, int32_t show)
{
    int i = slot(hwnd), bits = bar == 0 ? WS_HSCROLL : bar == 1 ? WS_VSCROLL : WS_HSCROLL | WS_VSCROLL;
    if (i < 0) return 0;
    if (show) windows[i].style |= bits; else windows[i].style &= ~bits;
    return 1;
}

int32_t GetScrollInfo(uint32_t hwnd, int32_t bar, SCROLLINFO *si)
{
    int i = slot(hwnd);
    SCROLLINFO *s;
    if (i < 0 || bar < 0 || bar > 1) return 0;
    s = &windows[i].bars[bar];
    if (si->fMask & SIF_RANGE) { si->nMin = s->nMin; si->nMax = s->nMax; }
    if (si->fMask & SIF_PAGE) si->nPage = s->nPage;
    if (si->fMask & SIF_POS) si->nPos = s->nPos;
    if (si->fMask & SIF_TRACKPOS) si->nTrackPos = s->nPos;
    return 1;
}

int32_t SetScrollInfo(uint32_t hwnd, int32_t bar, const SCROLLINFO *si, int32_t redraw)
{
    int i = slot(hwnd);
    SCROLLINFO *s;
    if (i < 0 || bar < 0 || bar > 1) return 0;
    s = &windows[i].bars[bar];
    if (si->fMask & SIF_RANGE) { s->nMin = si->nMin; s->nMax = si->nMax; }
    if (si->fMask & SIF_PAGE) s->nPage = si->nPage;
    if (si->fMask & SIF_POS) s->nPos = si->nPos;
    if (s->nPos < s->nMin) s->nPos = s->nMin;
    if (s->nPos > s->nMax) s->nPos = s->nMax;
    (void)redraw;
    return s->nPos;
}

uint32_t GetCapture(void) { return capture; }
uint32_t SetCapture(uint32_t hwnd) { uint32_t old = capture; capture = hwnd; return old; }
int32_t ReleaseCapture(void) { capture = 0; return 1; }
uint32_t SetFocus(uint32_t hwnd) { uint32_t old = focus; focus = hwnd; return old; }
uint32_t GetFocus(void) { return focus; }
uint32_t FindWindow(const char *cls, const char *name) { (void)cls; (void)name; return 0; }
uint32_t GetDesktopWindow(void) { return 0x10010; }
uint32_t SetParent(uint32_t child, uint32_t parent) { (void)child; (void)parent; return 0; }
int32_t SetWindowPos(uint32_t h, uint32_t after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags) { return 1; }
int32_t GetCursorPos(POINT *p) { p->X = 0; p->Y = 0; return 1; }
uint32_t SetCursor(uint32_t cursor) { return cursor; }
uint32_t LoadCursor(int32_t instance, int32_t id) { (void)instance; return (uint32_t)id; }
uint32_t ActivateKeyboardLayout(uint32_t hkl, uint32_t flags) { (void)flags; return hkl; }
int32_t CallWindowProc(void *proc, uint32_t hwnd, uint32_t msg, int32_t w, int32_t l) { return SendMessage(hwnd, msg, w, l); }
int32_t SystemParametersInfo(uint32_t action, uint32_t param, RECT *r, uint32_t ini)
{
    if (action == 48 /* SPI_GETWORKAREA */ && r) SetRect(r, 0, 0, 1024, 768);
    return 1;
}

/* device contexts and painting: no pixels */
uint32_t GetDC(uint32_t hwnd) { return hwnd | 0x80000000u; }
uint32_t GetWindowDC(uint32_t hwnd) { return hwnd | 0x80000000u; }
int32_t ReleaseDC(uint32_t hwnd, uint32_t dc) { return 1; }
uint32_t GetSysColorBrush(int32_t index) { return 0x1000u + (uint32_t)index; }
uint32_t GetNearestColor(uint32_t dc, uint32_t color) { return color; }
int32_t InvalidateRect(uint32_t hwnd, const RECT *r, int32_t erase) { return 1; }
int32_t ValidateRect(uint32_t hwnd, const RECT *r) { return 1; }
int32_t ScrollWindowEx(uint32_t h, int32_t dx, int32_t dy, const RECT *s, const RECT *c, uint32_t rgn, void *upd, uint32_t flags) { return 1; }
int32_t DrawEdge(uint32_t dc, RECT *r, uint32_t edge, uint32_t flags)
{
    /* BF_ADJUST shrinks the rectangle by the edge's width */
    if (flags & 0x2000) {
        int w = ((edge & 3) ? 1 : 0) + ((edge & 12) ? 1 : 0);
        if (flags & 1) r->Left += w;
        if (flags & 2) r->Top += w;
        if (flags & 4) r->Right -= w;
        if (flags & 8) r->Bottom -= w;
    }
    return 1;
}
int32_t DrawFocusRect(uint32_t dc, const RECT *r) { return 1; }
int32_t DrawFrameControl(uint32_t dc, const RECT *r, uint32_t type, uint32_t state) { return 1; }
int32_t DrawText(uint32_t dc, const char *s, int32_t n, RECT *r, uint32_t fmt) { return 13; }
int32_t FillRect(uint32_t dc, const RECT *r, uint32_t brush) { return 1; }
int32_t ExcludeClipRect(uint32_t dc, int32_t l, int32_t t, int32_t r, int32_t b) { return 2; }
int32_t IntersectClipRect(uint32_t dc, int32_t l, int32_t t, int32_t r, int32_t b) { return 2; }
int32_t SelectClipRgn(uint32_t dc, uint32_t rgn) { return 2; }
int32_t SetBkMode(uint32_t dc, int32_t mode) { return 2; }
int32_t PatBlt(uint32_t dc, int32_t x, int32_t y, int32_t w, int32_t h, uint32_t rop) { return 1; }
int32_t GetTextMetrics(uint32_t dc, void *tm)
{
    /* tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth, tmMaxCharWidth */
    int32_t m[7] = {13, 11, 2, 0, 0, 6, 12};
    memcpy(tm, m, sizeof m);
    return 1;
}

/* shell32: opens nothing */
int32_t ShellExecute(uint32_t hwnd, const char *op, const char *file, const char *params, const char *dir, int32_t show) { return 42; }
