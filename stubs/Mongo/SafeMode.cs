// Stand-in for the legacy MongoDB driver's SafeMode (1.x API): write acknowledgement setting.
namespace MongoDB.Driver
{
    /// <summary>
    /// Whether writes wait for the server's answer. Only <see cref="False"/> is used: like the real
    /// driver then, a failed insert (duplicate _id) goes unnoticed.
    /// </summary>
    public sealed class SafeMode
    {
        private SafeMode(bool enabled)
        {
            Enabled = enabled;
        }

        /// <summary>Unacknowledged writes.</summary>
        public static SafeMode False { get; } = new SafeMode(false);

        internal bool Enabled { get; }
    }
}
