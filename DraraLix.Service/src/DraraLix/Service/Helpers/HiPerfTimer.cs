namespace DraraLix.Service.Helpers
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Support;

    /// <summary>
    /// Class for high performance counter.
    /// </summary>
    internal sealed class HiPerfTimer
    {
        #region Fields

        /// <summary>
        /// Raw counter readings in ticks; Duration divides their difference by _freq to get
        /// seconds.
        /// </summary>
        private long _startTime, _stopTime;
        private readonly long _freq;

        #endregion Fields

        #region Polyinvokes

        // Retrieves the current value of the high-resolution performance counter
        // (Stopwatch reads this counter on Windows and has one on other systems, where Kernel32 is absent.)
        // return true if the function succeeds, false otherwise
        private static bool QueryPerformanceCounter(out long lpPerformanceCount)
        {
            lpPerformanceCount = System.Diagnostics.Stopwatch.GetTimestamp();
            return true;
        }

        // Retrieves the frequency of the high-resolution performance counter
        // return true if the function succeeds, false otherwise
        private static bool QueryPerformanceFrequency(out long lpFrequency)
        {
            lpFrequency = System.Diagnostics.Stopwatch.Frequency;
            return System.Diagnostics.Stopwatch.IsHighResolution;
        }

        #endregion Polyinvokes

        #region Initialization

        /// <summary>
        /// Throws Win32Exception when the system reports no high-resolution counter, so an instance
        /// always has a frequency.
        /// </summary>
        public HiPerfTimer()
        {
            _startTime = 0;
            _stopTime = 0;

            if (QueryPerformanceFrequency(out _freq) == false)
            {
                // high-performance counter not supported
                throw new Win32Exception();
            }
        }

        #endregion Initialization

        #region Methods

        public void Start()
        {
            try
            {
                // let the thread spin some cycles to get the most accurate time slice
                System.Threading.Thread.Sleep(0);
                // The return value is ignored; a failed read leaves _startTime at the value the
                // call wrote out.
                bool success = QueryPerformanceCounter(out _startTime);
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                throw;
            }
        }

        public void Stop()
        {
            try
            {
                QueryPerformanceCounter(out _stopTime);
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                throw;
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Duration between Start and Stop
        /// </summary>
        public double Duration
        {
            get
            {
                try
                {
                    // Example: stop - start = 3,000,000 ticks at a frequency of 10,000,000 per
                    // second gives 0.3 seconds. Reading before Stop gives a negative or
                    // meaningless value.
                    return (double)(_stopTime - _startTime) / (double)_freq;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                    throw;
                }
            }
        }

        #endregion Properties
    }
}
