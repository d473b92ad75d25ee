using System;

namespace PCIe1564_NET
{
    /// <summary>
    /// Payload for output interrupts; the wrapper fills only interruptMask, so fifoOverflow stays
    /// false.
    /// </summary>
    public class DigitalOutputEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
    }
}
