/*
 * Stand-in for 09KeyHookLib.dll, the barcode scanner's keyboard hook that CheckoutForm installs
 * with SetKeyHook(true, thread id, window) and removes with SetKeyHook(false, 0, window). The
 * real hook posts each scanned character to the window (message 0x466) and then 0x465 when the
 * scan is finished. There is no such hook here: a scanner that types like a keyboard puts its
 * code into the focused box, and Enter at its end adds the item. The call only reports success.
 * Built beside pos.exe as lib09KeyHookLib.so, where Mono looks for 09KeyHookLib.dll.
 */
int SetKeyHook(int install, int threadId, void *callerWindow)
{
    (void)install;
    (void)threadId;
    (void)callerWindow;
    return 1;
}
