/*
 * Holds the data that the wrapper copies from one input-event-logic interrupt callback.
 */
using System;

namespace PCIe1564_NET
{
    public class DigitalInputEventLogicEventArgs
    {
        public bool fifoOverflow;
        public UInt32 interruptMask;
        public UInt32 size;
        public UInt32[] args;
    }
}
