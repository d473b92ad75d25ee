using System;

namespace PCIe1564_NET
{
    /// <summary>
    /// Payload for counter interrupts; the wrapper fills interruptMask and fifoOverflow from the
    /// callback.
    /// </summary>
    public class CounterEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
    }
}
