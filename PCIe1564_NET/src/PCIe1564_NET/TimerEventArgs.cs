using System;

namespace PCIe1564_NET
{
    /// <summary>
    /// Payload for timer interrupts; the wrapper fills interruptMask and fifoOverflow from the
    /// callback.
    /// </summary>
    public class TimerEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
    }
}
