/*
 * Carries the overflow flag, interrupt mask and decoded 32-bit argument values for input event
 * logic handlers.
 */
namespace PCIe2032_NET
{
    public class DigitalInputEventLogicEventArgs
    {
        public bool fifoOverflow;
        public uint interruptMask;
        public uint size;
        public uint[] args;
    }
}
