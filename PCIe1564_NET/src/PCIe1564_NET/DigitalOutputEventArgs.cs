using System;

namespace PCIe1564_NET
{
    /// <summary>
    /// Payload for output interrupts; the wrapper fills interruptMask and fifoOverflow from the
    /// callback.
    /// </summary>
    public class DigitalOutputEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
    }
}
