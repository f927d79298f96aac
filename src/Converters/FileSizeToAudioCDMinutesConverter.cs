namespace Elnolin.Sdk.Converters
{
    using System.Globalization;

    /// <summary>
    /// Converts a byte count of audio CD data to its playing time.
    /// </summary>
    public static class FileSizeToAudioCDMinutesConverter
    {
        /// <summary>
        /// Bytes of 16-bit stereo 44.1 kHz PCM in one second.
        /// </summary>
        internal const ulong BytesPerSecond = 44100 * 2 * 2;

        /// <summary>
        /// Converts a byte count to playing time, whole seconds rounded down.
        /// </summary>
        /// <param name="bytes">The byte count.</param>
        /// <returns>The playing time as "M:SS min", e.g. "80:00 min".</returns>
        public static string Parse(ulong bytes)
        {
            ulong totalSeconds = bytes / BytesPerSecond;
            return string.Format(CultureInfo.CurrentCulture, "{0}:{1:00} min", totalSeconds / 60, totalSeconds % 60);
        }
    }
}
