using System;

namespace PCIe1564_NET
{
    /// <summary>
    /// Payload for counter interrupts; the wrapper fills only interruptMask, so fifoOverflow stays
    /// false.
    /// </summary>
    public class CounterEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
    }
}
