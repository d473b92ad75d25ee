/*
 * Holds the overflow flag and interrupt mask handed to digital output event handlers.
 */
namespace PCIe2032_NET
{
    public class DigitalOutputEventArgs
    {
        public bool fifoOverflow;
        public uint interruptMask;
    }
}
