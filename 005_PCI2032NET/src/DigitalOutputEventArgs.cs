namespace PCI2032_NET
{
    /// <summary>
    /// Filled by the interrupt callback; a single instance is shared across events.
    /// </summary>
    public class DigitalOutputEventArgs
    {
        /// <summary>
        /// Never assigned by the callback, so it keeps its default of false.
        /// </summary>
        public bool fifoOverflow;
        public uint interruptMask;
    }
}
