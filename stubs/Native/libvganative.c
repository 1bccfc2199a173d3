/* Stand-in for the Windows CE system DLLs that the library calls through [DllImport]
 * (user32, kernel32, Msimg32, gdi32, coredll, GCSamlib), for Mono on Linux. The library's
 * Brimeto.SCS900.UI.VGA.dll.config maps those DLL names to this library.
 * Plain stand-in for the device's system: window longs are kept per window and index so a value set
 * is read back; caret, window position, gesture, gradient and camera-power calls do nothing;
 * the drive calls answer from this machine's mount points and block devices. */
#include <mntent.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

#define SLOTS 256
static struct { intptr_t hwnd; int index; intptr_t value; } window_longs[SLOTS];

static int slot_of(intptr_t hwnd, int index, int create)
{
    int i, free_slot = -1;
    for (i = 0; i < SLOTS; i++) {
        if (window_longs[i].hwnd == hwnd && window_longs[i].index == index)
            return i;
        if (free_slot < 0 && window_longs[i].hwnd == 0)
            free_slot = i;
    }
    if (create && free_slot >= 0) {
        window_longs[free_slot].hwnd = hwnd;
        window_longs[free_slot].index = index;
        window_longs[free_slot].value = 0;
    }
    return create ? free_slot : -1;
}

intptr_t GetWindowLong(intptr_t hwnd, int index)
{
    int slot = slot_of(hwnd, index, 0);
    return slot < 0 ? 0 : window_longs[slot].value;
}

intptr_t SetWindowLong(intptr_t hwnd, int index, intptr_t value)
{
    int slot = slot_of(hwnd, index, 1);
    intptr_t previous = 0;
    if (slot >= 0) {
        previous = window_longs[slot].value;
        window_longs[slot].value = value;
    }
    return previous;
}

int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags) { return 1; }
int HideCaret(intptr_t hwnd) { return 1; }
int ShowCaret(intptr_t hwnd) { return 1; }
int SetWindowAutoGesture(intptr_t hwnd, void *info) { return 1; }
int GradientFill(intptr_t hdc, void *vertex, unsigned nvertex, void *mesh, unsigned nmesh, unsigned mode) { return 0; }
int BitBlt(intptr_t hdc, int x, int y, int w, int h, intptr_t src, int sx, int sy, unsigned rop) { return 0; }

/* DRIVE_NO_ROOT_DIR = 1, DRIVE_REMOVABLE = 2, DRIVE_FIXED = 3: removable when the block device the
 * directory lies on (or the disk that partition is on) says so in /sys. */
int GetDriveType(const char *root)
{
    struct stat st;
    char path[64];
    int removable = 0;
    FILE *file;
    if (root == NULL || stat(root, &st) != 0 || !S_ISDIR(st.st_mode))
        return 1;
    snprintf(path, sizeof path, "/sys/dev/block/%u:%u/removable", major(st.st_dev), minor(st.st_dev));
    file = fopen(path, "r");
    if (file == NULL) {
        snprintf(path, sizeof path, "/sys/dev/block/%u:%u/../removable", major(st.st_dev), minor(st.st_dev));
        file = fopen(path, "r");
    }
    if (file != NULL) {
        fscanf(file, "%d", &removable);
        fclose(file);
    }
    return removable ? 2 : 3;
}

/* The drives are this machine's mount points: "dir\0dir\0...\0" (the buffer is marshalled as 8-bit
 * characters). Returns the length without the last \0, or the size needed when the buffer is short. */
unsigned GetLogicalDriveStrings(unsigned length, char *buffer)
{
    FILE *mounts = setmntent("/proc/mounts", "r");
    struct mntent *mount;
    unsigned used = 0;
    while (mounts != NULL && (mount = getmntent(mounts)) != NULL) {
        size_t size = strlen(mount->mnt_dir) + 1;
        if (buffer != NULL && used + size < length)
            memcpy(buffer + used, mount->mnt_dir, size);
        used += size;
    }
    if (mounts != NULL)
        endmntent(mounts);
    if (buffer == NULL || used + 1 > length)
        return used + 1;
    buffer[used] = '\0';
    return used;
}

void GC_SetTurnPowerOff(void) { }
void GC_SetTurnPowerOn(void) { }
int GC_GetBackPowerState(void) { return 0; }
void GC_DevEnable(int device) { }
void GC_DevDisable(int device) { }
int GC_GetDevState(int device) { return 0; }
