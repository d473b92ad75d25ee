namespace PCI2032_NET
{
    /// <summary>
    /// Filled by the interrupt callback; a single instance is shared across events.
    /// </summary>
    public class DigitalOutputEventArgs
    {
        /// <summary>
        /// True when the driver reported an overflow with the interrupt.
        /// </summary>
        public bool fifoOverflow;
        public uint interruptMask;
    }
}
