using System;

namespace PCIe1564_NET
{
    /// <summary>
    /// Payload for timer interrupts; the wrapper fills only interruptMask, so fifoOverflow stays
    /// false.
    /// </summary>
    public class TimerEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
    }
}
