/*
 * Holds the overflow flag and interrupt mask handed to counter event handlers.
 */
namespace PCIe2032_NET
{
    public class CounterEventArgs
    {
        public bool fifoOverflow;
        public uint interruptMask;
    }
}
