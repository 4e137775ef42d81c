/*
 * Declares a callback type that takes no arguments and returns nothing, so any method with that
 * shape fits it.
 */
namespace TordaVik
{
    public delegate void flashYSAndZQ();
}
