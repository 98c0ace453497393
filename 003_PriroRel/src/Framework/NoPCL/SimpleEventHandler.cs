/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace NoPCL
{
    public delegate void SimpleEventHandler();
}
