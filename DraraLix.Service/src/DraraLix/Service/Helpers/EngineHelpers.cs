using System;
using System.Globalization;
using System.IO;
using System.Net;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Service
{
    // Small helpers the engine's files call under their own names; each hands on to the code that
    // does the work (ValueHandler for value conversion, the framework for the rest).

    internal static class HelperMethods
    {
        /// <summary>The register words as bytes, least significant first, by the device's byte order.</summary>
        internal static byte[] ReverseRegisterByte(ushort[] registers, ByteOrder byteOrder)
        {
            return Helpers.ValueHandler.GetByteArray(registers, byteOrder);
        }

        /// <summary>
        /// Register words from bytes, by the same byte order rules ReverseRegisterByte uses the
        /// other way.
        /// </summary>
        internal static ushort[] ReverseBytes(byte[] bytes, ByteOrder byteOrder)
        {
            return Helpers.ValueHandler.GetUshortArray(bytes, byteOrder);
        }

        internal static ushort[] ReverseBytes(short value, ByteOrder byteOrder)
        {
            return Helpers.ValueHandler.GetValue(value, byteOrder);
        }

        internal static ushort[] ReverseBytes(float value, ByteOrder byteOrder)
        {
            return Helpers.ValueHandler.GetValue(value, byteOrder);
        }

        /// <summary>
        /// The extension forms below give the same results as the methods above; engine files call
        /// both.
        /// </summary>
        internal static byte[] RevertWord(this ushort[] registers, ByteOrder byteOrder)
        {
            return ReverseRegisterByte(registers, byteOrder);
        }

        internal static ushort[] RevertBytes(this byte[] bytes, ByteOrder byteOrder)
        {
            return ReverseBytes(bytes, byteOrder);
        }

        internal static ushort[] RevertBytes(this short value, ByteOrder byteOrder)
        {
            return ReverseBytes(value, byteOrder);
        }

        internal static ushort[] RevertBytes(this float value, ByteOrder byteOrder)
        {
            return ReverseBytes(value, byteOrder);
        }
    }

    internal static class ExceptionHelper
    {
        internal static string GetAllExceptionDetails(Exception exception)
        {
            return exception.ToMessageAndCompleteStacktrace();
        }
    }

    internal static class ExceptionHandler
    {
        internal static string ParseInnerExceptions(Exception exception)
        {
            return exception.FlattenErrorMessages();
        }
    }

    internal static class Oi
    {
        internal static string ExceptionText(Exception exception)
        {
            return exception.FlattenErrorMessages();
        }
    }

    internal static class CommonFunctions
    {
        /// <summary>Puts the local decimal separator (convSep2) in place of the foreign one (convSep1).</summary>
        internal static string ToOSLocale(string value, string convSep1, string convSep2)
        {
            // Null passes through as null. Every occurrence is replaced: with "," and ".", "1,5"
            // becomes "1.5". convSep1 must not be null or empty, because string.Replace throws for
            // those.
            return value == null ? null : value.Replace(convSep1, convSep2);
        }
    }

    /// <summary>The clock of the collection: local time, or UTC when the UseUtcTime setting is on.</summary>
    internal static class NODA
    {
        /// <summary>
        /// Read from the settings on every call, so a change of UseUtcTime applies to the next
        /// stamp.
        /// </summary>
        internal static bool InService
        {
            get { return Helpers.SystemSettings.UseUtcTime; }
        }

        internal static DateTime LocalTime()
        {
            return InService ? DateTime.UtcNow : DateTime.Now;
        }
    }

    internal static class DateTimeInfo
    {
        /// <summary>
        /// The machine's local zone until SetDefaultTimeZoneInfo runs.
        /// </summary>
        internal static TimeZoneInfo DefaultTimeZoneInfo { get; private set; } = TimeZoneInfo.Local;

        internal static bool TryConvertIdBackFrom(string id)
        {
            // Only the not-found case is caught: a null id still raises ArgumentNullException to
            // the caller.
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(id) != null;
            }
            catch (TimeZoneNotFoundException)
            {
                return false;
            }
        }

        internal static void SetDefaultTimeZoneInfo(string id)
        {
            // An unknown id falls back to the local zone instead of throwing. A known id is looked
            // up twice.
            DefaultTimeZoneInfo = TryConvertIdBackFrom(id) ? TimeZoneInfo.FindSystemTimeZoneById(id) : TimeZoneInfo.Local;
        }
    }

    internal static class WebClientProxy
    {
        internal static void AddDevice(string key)
        {
        }

        internal static void ReleaseDevice(string key)
        {
        }

        /// <summary>The body of a GET of the address; null when the request fails.</summary>
        internal static string GetDataWithWebClient(string address)
        {
            // A new client for each request, disposed when the body has been read.
            using (var client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;
                return client.DownloadString(address);
            }
        }
    }

    internal static class DefaultConnection
    {
        internal static DraraLixDbContext CreateContext()
        {
            // Each call gives a new context, and the caller owns and disposes it.
            return new DraraLixDbContext();
        }
    }

    internal static class Cleanup
    {
        internal static void DeleteFile(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    internal static class FileUtils
    {
        internal static void MoveFile(string source, string destination)
        {
            // File.Move will not overwrite, so an existing destination is deleted first. If the
            // move then fails, the old destination is already gone.
            if (File.Exists(destination))
                File.Delete(destination);
            File.Move(source, destination);
        }
    }

    internal static class DraraLixSource
    {
        internal static void AddToRecordedValues(Channel channel, RecordedValue value)
        {
            channel.AddRecordedValue(value);
        }
    }
}

namespace DraraLix.Service.Proxies
{
    /// <summary>The writers' clock: UTC when the UseUtcTime setting is on, else local time.</summary>
    internal static class Service
    {
        /// <summary>
        /// Mirrors UseUtcTime. Now and UtcDateTime do not consult it: the caller picks between
        /// them.
        /// </summary>
        internal static bool ManualTiming
        {
            get { return Helpers.SystemSettings.UseUtcTime; }
        }

        internal static bool PollingRateStrictness
        {
            get { return Helpers.SystemSettings.SynchronizeReadingWithClock; }
        }

        internal static DateTime Now()
        {
            return DateTime.Now;
        }

        internal static DateTime UtcDateTime()
        {
            return DateTime.UtcNow;
        }
    }
}

namespace DraraLix.Service.Helpers
{
    /// <summary>Value conversion warnings of a source, in the service log.</summary>
    internal static class Trace
    {
        internal static void Insert(int sourceId, LogLevel level, LogCategory category, string function, string message)
        {
            // Invariant culture, so the source key in the log is the same on every machine.
            Proxies.LogProxy.AddLogging(sourceId.ToString(CultureInfo.InvariantCulture), level, category, function, message);
        }
    }

    internal static class Log
    {
        internal static void WriteLine(string message)
        {
            // Trace listeners only. Nothing reaches the database log.
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
