/*
 * Holds the overflow flag and interrupt mask handed to timer event handlers.
 */
namespace PCIe2032_NET
{
    public class TimerEventArgs
    {
        public bool fifoOverflow;
        public uint interruptMask;
    }
}
