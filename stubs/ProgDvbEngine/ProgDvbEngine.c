/*
 * Stand-in for the native engine ProgDvbEngine, which the OSD calls of part 002
 * (002_CommonWin32/src/CommonWin32/ProgDvbExtAPI/CPAPI_OSD.cs) reach through P/Invoke.
 * The real engine is a Windows library that cannot be had here; this one exports the 13
 * entry points that file calls and keeps their state: the OSD windows with their rectangle,
 * visibility and last drawn size, the last settings, and a font handle per mode.
 *
 * Marshalling under Mono on Linux: a C# bool crosses as a 4-byte int, a string with
 * CharSet.Auto arrives as UTF-8 char*, and the settings text goes back as UTF-16 (uint16_t,
 * since wchar_t is 4 bytes here), which the caller reads with PtrToStringUni and frees
 * with CPAPI_FreeString.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_WINDOWS 8   /* OSD windows one graph can hold */
#define SLOTS 32        /* OSD windows of all graphs */
#define HD_POSSIBLE 1   /* this OSD can draw in HD mode */

typedef struct {
    int used, graph, left, top, right, bottom, dialog, transparency, id;
    char *name;
    int visible, drawnWidth, drawnHeight;
    unsigned long drawOrder; /* when it was last drawn, 0 = never */
} Window;

static Window windows[SLOTS];
static unsigned long drawCounter;

static struct {
    int enabled, hdMode, keepRatio, gui, subtitles, delayMs, showTimeMs;
    uint32_t color, backColor;
    int rectBack;
    float scale;
    char *font;
} settings = { 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1.0f, NULL };

static void *fonts[2]; /* [0] SD font, [1] HD font */

static Window *find(void *osd)
{
    Window *w = (Window *)osd;
    if (w < windows || w >= windows + SLOTS || !w->used)
        return NULL;
    return w;
}

int CPAPI_ProgDVB_OSD_GetMaxWindowCount(int graphId)
{
    return MAX_WINDOWS;
}

void *CPAPI_ProgDVB_OSD_Create(int graphId, int left, int top, int right, int bottom,
                               int dialog, const char *name, int transparency, int id)
{
    int i, count = 0;
    Window *freeSlot = NULL;
    if (right <= left || bottom <= top)
        return NULL;
    for (i = 0; i < SLOTS; i++) {
        if (windows[i].used && windows[i].graph == graphId)
            count++;
        else if (!windows[i].used && !freeSlot)
            freeSlot = &windows[i];
    }
    if (count >= MAX_WINDOWS || !freeSlot)
        return NULL;
    memset(freeSlot, 0, sizeof(*freeSlot));
    freeSlot->used = 1;
    freeSlot->graph = graphId;
    freeSlot->left = left; freeSlot->top = top; freeSlot->right = right; freeSlot->bottom = bottom;
    freeSlot->dialog = dialog;
    freeSlot->name = strdup(name ? name : "");
    freeSlot->transparency = transparency;
    freeSlot->id = id;
    return freeSlot;
}

void CPAPI_ProgDVB_OSD_Destroy(void *osd)
{
    Window *w = find(osd);
    if (!w)
        return;
    free(w->name);
    memset(w, 0, sizeof(*w));
}

/* A picture of width x height; a non-negative left/top moves the window there, a negative
 * one keeps its place; with needScale the picture is stretched to the window rectangle. */
int CPAPI_ProgDVB_OSD_Draw(void *osd, int width, int height, void *hbmp,
                           int leftOrMinus, int topOrMinus, int needScale)
{
    Window *w = find(osd);
    if (!w || !hbmp || width <= 0 || height <= 0)
        return 0;
    if (leftOrMinus >= 0) {
        w->right += leftOrMinus - w->left;
        w->left = leftOrMinus;
    }
    if (topOrMinus >= 0) {
        w->bottom += topOrMinus - w->top;
        w->top = topOrMinus;
    }
    w->drawnWidth = needScale ? w->right - w->left : width;
    w->drawnHeight = needScale ? w->bottom - w->top : height;
    w->drawOrder = ++drawCounter;
    return 1;
}

void CPAPI_ProgDVB_OSD_Show(void *osd, int visible)
{
    Window *w = find(osd);
    if (w)
        w->visible = visible != 0;
}

/* The size of the OSD on screen: that of the visible window drawn last. */
int CPAPI_ProgDVB_OSD_GetOSDWindowSize(int *width, int *height)
{
    int i;
    Window *last = NULL;
    for (i = 0; i < SLOTS; i++)
        if (windows[i].used && windows[i].visible && windows[i].drawOrder
            && (!last || windows[i].drawOrder > last->drawOrder))
            last = &windows[i];
    if (!last)
        return 0;
    *width = last->drawnWidth;
    *height = last->drawnHeight;
    return 1;
}

void CPAPI_FreeString(uint16_t *s)
{
    free(s);
}

int CPAPI_ProgDVB_OSD_SetSettings(int en, int hdMode, int keepRatio, int gui, int enSubs,
                                  int delay, int showTime, uint32_t color, uint32_t backColor,
                                  int rectBack, float scale, const char *fontName)
{
    if (scale <= 0)
        return 0;
    settings.enabled = en != 0;
    settings.hdMode = hdMode != 0;
    settings.keepRatio = keepRatio != 0;
    settings.gui = gui != 0;
    settings.subtitles = enSubs != 0;
    settings.delayMs = delay;
    settings.showTimeMs = showTime;
    settings.color = color;
    settings.backColor = backColor;
    settings.rectBack = rectBack != 0;
    settings.scale = scale;
    free(settings.font);
    settings.font = strdup(fontName ? fontName : "");
    return 1;
}

int CPAPI_ProgDVB_OSD_SetFont(int hd, void *hFont)
{
    fonts[hd != 0] = hFont;
    return 1;
}

void *CPAPI_ProgDVB_OSD_GetFont(int hd)
{
    return fonts[hd != 0];
}

/* "key value||key value" with three-character keys, as UTF-16. */
uint16_t *CPAPI_ProgDVB_OSD_GetSettings(void)
{
    char text[128];
    size_t i, n;
    uint16_t *s;
    n = (size_t)snprintf(text, sizeof(text), "ena%d||hde%d||hdp%d||sht%d||dtm%d",
                         settings.enabled, settings.hdMode, HD_POSSIBLE,
                         settings.showTimeMs, settings.delayMs);
    s = malloc((n + 1) * sizeof(uint16_t));
    if (!s)
        return NULL;
    for (i = 0; i <= n; i++)
        s[i] = (unsigned char)text[i];
    return s;
}

/* This engine plays no channel, so there is no current channel to check. */
int CPAPI_ProgDVB_OSD_IsSubtitleEnabled(int checkCurrentChannel)
{
    return settings.subtitles;
}

int CPAPI_ProgDVB_OSD_IsGuiMode(void)
{
    return settings.gui;
}
