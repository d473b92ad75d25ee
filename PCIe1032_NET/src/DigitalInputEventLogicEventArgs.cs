/*
 * Data handed to digital input event handlers, refilled on each interrupt.
 */
using System;


namespace PCIe1032_NET
{
    public class DigitalInputEventLogicEventArgs
    {
        public bool fifoOverflow;

        public UInt32 interruptMask;

        public UInt32 size;

        public UInt32[] args;
    }
}
