/* Stand-in for Footy2.dll, the native Footy2 text editor: keeps text, selection, undo/redo and a clipboard per editor ID; draws nothing. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

enum { ERR_ARGUMENT = -1, ERR_NOID = -2, ERR_NOUNDO = -4, ERR_NOTSELECTED = -5, ERR_404 = -8 };
enum { CAUSE_UNDO = 5, CAUSE_REDO = 6, CAUSE_CUT = 7, CAUSE_PASTE = 8 };
typedef uint16_t wch;
typedef void (*TextModified)(int id, void *data, int cause);
typedef struct { wch *text; int len, start, end; } State;   /* selection start..end, caret at end */
typedef struct { State *items; int count, cap; } Stack;
typedef struct {
    State cur; Stack undo, redo;
    int edited, shift, view, emphasis, flushed, fontSize; unsigned colors[8];
    TextModified modified; void *data;
} Editor;

static Editor **editors; static int editorCount;
static wch *clip; static int clipLen;

static int wlen(const wch *s) { int n = 0; while (s && s[n]) n++; return n; }
static wch *wdup(const wch *s, int n) { wch *d = malloc((n + 1) * sizeof(wch)); if (n) memcpy(d, s, n * sizeof(wch)); d[n] = 0; return d; }
static void push(Stack *k, State s) {
    if (k->count == k->cap) { k->cap = k->cap ? k->cap * 2 : 16; k->items = realloc(k->items, k->cap * sizeof(State)); }
    k->items[k->count++] = s;
}
static void clear(Stack *k) { while (k->count) free(k->items[--k->count].text); }
static Editor *get(int id) { return id >= 0 && id < editorCount ? editors[id] : NULL; }
static void notify(int id, Editor *e, int cause) { if (e->modified) e->modified(id, e->data, cause); }

/* Replaces the selection with n chars of s, recording the old state for undo. */
static void replace(Editor *e, const wch *s, int n) {
    State old = e->cur, now;
    if (old.start == old.end && n == 0) return;
    now.len = old.len - (old.end - old.start) + n;
    now.text = malloc((now.len + 1) * sizeof(wch));
    memcpy(now.text, old.text, old.start * sizeof(wch));
    if (n) memcpy(now.text + old.start, s, n * sizeof(wch));
    memcpy(now.text + old.start + n, old.text + old.end, (old.len - old.end + 1) * sizeof(wch));
    now.start = now.end = old.start + n;
    push(&e->undo, old); clear(&e->redo);
    e->cur = now; e->edited = 1;
}

static int step(int id, Stack *from, Stack *to, int cause) {
    Editor *e = get(id);
    if (!e) return ERR_NOID;
    if (!from->count) return ERR_NOUNDO;
    push(to, e->cur);
    e->cur = from->items[--from->count]; e->edited = 1;
    notify(id, e, cause);
    return 0;
}

int Footy2Create(void *hwnd, int x, int y, int dx, int dy, int mode) {
    Editor *e = calloc(1, sizeof(Editor));
    e->cur.text = wdup(NULL, 0); e->view = mode; e->fontSize = 11;
    editors = realloc(editors, (editorCount + 1) * sizeof(Editor *));
    editors[editorCount] = e;
    return editorCount++;
}
int Footy2SetFuncTextModified(int id, TextModified f, void *data) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    e->modified = f; e->data = data; return 0;
}
int Footy2SetTextW(int id, const wch *s) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    free(e->cur.text); clear(&e->undo); clear(&e->redo);
    e->cur.len = wlen(s); e->cur.text = wdup(s, e->cur.len); e->cur.start = e->cur.end = 0; e->edited = 0;
    return 0;
}
int Footy2GetTextLengthW(int id, int lineMode) { Editor *e = get(id); return e ? e->cur.len : ERR_NOID; }
int Footy2GetTextW(int id, wch *buf, int lineMode, int size) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (!buf || size <= e->cur.len) return ERR_ARGUMENT;
    memcpy(buf, e->cur.text, (e->cur.len + 1) * sizeof(wch)); return 0;
}
int Footy2GetSelLengthW(int id, int lineMode) { Editor *e = get(id); return e ? e->cur.end - e->cur.start : ERR_NOID; }
int Footy2SetSelTextW(int id, const wch *s) { Editor *e = get(id); if (!e) return ERR_NOID; replace(e, s, wlen(s)); return 0; }
int Footy2SelectAll(int id, int refresh) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    e->cur.start = 0; e->cur.end = e->cur.len; return 0;
}
int Footy2Copy(int id) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (e->cur.start == e->cur.end) return ERR_NOTSELECTED;
    free(clip); clipLen = e->cur.end - e->cur.start; clip = wdup(e->cur.text + e->cur.start, clipLen);
    return 0;
}
int Footy2Cut(int id) {
    int r = Footy2Copy(id); if (r < 0) return r;
    replace(editors[id], NULL, 0); notify(id, editors[id], CAUSE_CUT); return 0;
}
int Footy2Paste(int id) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (!clip) return ERR_404;
    replace(e, clip, clipLen); notify(id, e, CAUSE_PASTE); return 0;
}
int Footy2Undo(int id) { Editor *e = get(id); return e ? step(id, &e->undo, &e->redo, CAUSE_UNDO) : ERR_NOID; }
int Footy2Redo(int id) { Editor *e = get(id); return e ? step(id, &e->redo, &e->undo, CAUSE_REDO) : ERR_NOID; }
int Footy2IsEdited(int id) { Editor *e = get(id); return e && e->edited; }
int Footy2ShiftLock(int id, int locked) { Editor *e = get(id); if (!e) return ERR_NOID; e->shift = locked != 0; return 0; }
int Footy2IsShiftLocked(int id) { Editor *e = get(id); return e && e->shift; }
int Footy2ChangeView(int id, int view) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (view < 0) return ERR_ARGUMENT;
    e->view = view; return 0;
}
int Footy2ClearEmphasis(int id) { Editor *e = get(id); if (!e) return ERR_NOID; e->emphasis = e->flushed = 0; return 0; }
/* Types: 0 word to line end, 1 multi-line delimiters, 2 keyword, 3 delimiters on one line; 1 and 3 need an end string. */
int Footy2AddEmphasisW(int id, const wch *s1, const wch *s2, int type, int flags, int level, int permission, int independence, unsigned color) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (!wlen(s1) || type < 0 || type > 3 || ((type == 1 || type == 3) && !wlen(s2))) return ERR_ARGUMENT;
    e->emphasis++; return 0;
}
int Footy2FlushEmphasis(int id) { Editor *e = get(id); if (!e) return ERR_NOID; e->flushed = e->emphasis; return 0; }
int Footy2SetColor(int id, int pos, unsigned color, int refresh) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (pos < 0 || pos >= 8) return ERR_ARGUMENT;
    e->colors[pos] = color; return 0;
}
int Footy2SetFontFaceW(int id, int mode, const wch *face, int refresh) { Editor *e = get(id); if (!e) return ERR_NOID; return wlen(face) ? 0 : ERR_ARGUMENT; }
int Footy2SetFontSize(int id, int point, int refresh) {
    Editor *e = get(id); if (!e) return ERR_NOID;
    if (point <= 0) return ERR_ARGUMENT;
    e->fontSize = point; return 0;
}
int Footy2Refresh(int id) { return get(id) ? 0 : ERR_NOID; }
int Footy2Move(int id, int x, int y, int dx, int dy) { return get(id) ? 0 : ERR_NOID; }
