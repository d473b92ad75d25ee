/*
 * Data handed to timer event handlers, refilled on each timer interrupt.
 */
using System;


namespace PCIe1032_NET
{
    public class TimerEventArgs
    {
        public bool fifoOverflow;

        public UInt32 interruptMask;
    }
}
