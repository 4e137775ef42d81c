/*
 * Stand-in for PnDev.dll, which tells the height of the page a receipt printer prints on, in
 * tenths of a millimetre. CheckoutForm.PrintXPGrap divides it by 10 to get millimetres and from
 * that the number of receipt lines per page. Here every printer is taken to print on an A4
 * page (297 mm), the page of the CUPS PDF printer, which holds a receipt of ordinary length on
 * one page. Built beside pos.exe as libPnDev.so, where Mono looks for PnDev.dll.
 */
int GetPrintHeight(const char *printerName)
{
    (void)printerName;
    return 2970;
}
