/*
 * Stand-in for the three Windows user32.dll calls the forms make: ReleaseCapture and
 * SendMessage(WM_SYSCOMMAND, SC_MOVE) to drag a borderless window by its caption, and
 * PostMessage for the scanner hook's messages. There is no Windows message queue here: the
 * calls do nothing, so a click on a caption no longer ends the till with EntryPointNotFound.
 * Built beside pos.exe as libuser32.so, where Mono looks for user32.dll.
 */
int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hwnd, int msg, int wParam, int lParam)
{
    (void)hwnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}

int PostMessage(void *hwnd, int msg, int wParam, int lParam)
{
    (void)hwnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}
