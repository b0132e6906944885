/*
 * Turns raw Modbus registers, or text already read, into display strings according to a channel's
 * ModbusDataType, and turns numbers back into registers. Numeric types go through ProcessDouble,
 * which scales and offsets the value and, for calculated channels, works out a delta against the
 * last recorded value. It then rounds to four places, swaps separators with
 * CommonFunctions.ToOSLocale and spells out exponent notation via ToLongString. GetByteArray
 * (registers to bytes) and GetUshortArray (bytes to registers) reorder bytes by the source's
 * ByteOrder. Both ProcessValue overloads share one static alias list, so an unsupported type is
 * traced once per alias for the life of the process; failures are traced and give null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Modbus.Utility;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Service.Helpers
{
    public static class ValueHandler
    {
        private static readonly bool traceEnabled = false; //true when the machine environment variable "stackTrace" is set to "enabled"; extra trace information is then written to the log
        /// <summary>
        /// Aliases already warned about; entries are only ever added, never removed.
        /// </summary>
        private static readonly List<string> typeConversionWarningChannels;

        static ValueHandler()
        {
            // Read once, at type initialisation, from the machine scope; the comparison ignores
            // case, and a change takes effect only after the process restarts.
            string stackTraceState = Environment.GetEnvironmentVariable("stackTrace", EnvironmentVariableTarget.Machine);
            if (stackTraceState != null)
            {
                if (stackTraceState.ToUpper().Equals("ENABLED"))
                    traceEnabled = true;
            }
            typeConversionWarningChannels = new List<string>();
        }

        /// <summary>
        /// Decodes registers for one channel. A wrong register count for a fixed-size type gives
        /// Strings.Constants.errorValue; an unsupported type or any exception gives null.
        /// deltaValue stays empty unless ProcessDouble sets it.
        /// </summary>
        public static string ProcessValue(ushort[] inputs, Channel channel, string convSep1, string convSep2, string lastValueStr, out string deltaValue)
        {
            deltaValue = "";

            try
            {
                switch (channel.ModbusDataType)
                {
                    // Bit, Int8, UInt8 and the two time types check no length: an empty array
                    // throws inside the try and yields null. Char with an empty array returns an
                    // empty string.
                    case ModbusDataTypes.Bit: //0
                        return inputs[0].ToString();
                    case ModbusDataTypes.Char: //11
                        return ProcessModbusChar(inputs);
                    case ModbusDataTypes.Int8: //21
                        // Only the low byte survives, read as signed: registers 0x00FF and 0x01FF
                        // both give -1.
                        sbyte int8Val = (sbyte)inputs[0];
                        return ProcessDouble(int8Val, channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.Int16: //22
                        // A single register under AB_CD keeps its value, so Int16 is the register
                        // read as signed (0xFFFF gives -1) whatever the source's order is; UInt16
                        // below does the same unsigned.
                        return inputs.Length != 1 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToInt16(GetByteArray(inputs, ByteOrder.AB_CD), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.Int32: //23
                        // Under AB_CD, registers {0x0102, 0x0304} give 0x01020304 = 16909060; the
                        // other orders are traced in GetByteArray.
                        return inputs.Length != 2 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToInt32(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.Int64: //24
                        return inputs.Length != 4 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToInt64(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.Real: //31
                        return inputs.Length != 2 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToSingle(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.RealBasedTime: //41
                        // Only AB_CD keeps the first register as the first argument; every other
                        // order swaps the two. A missing second register throws and yields null,
                        // and any extra registers are ignored.
                        float ts32 = channel.Source.GetByteOrder() == ByteOrder.AB_CD ? ModbusUtility.GetSingle(inputs[0], inputs[1]) : ModbusUtility.GetSingle(inputs[1], inputs[0]);
                        DateTime dt41 = Convert.ToDateTime(Strings.Constants.epoch1970);
                        // The float counts seconds after the epoch constant, so fractions of a
                        // second carry into the result.
                        DateTime d = dt41.AddSeconds(ts32);
                        return d.ToString(Strings.Constants.format_03);
                    case ModbusDataTypes.IntBasedTime: //42
                        // Needs at least two registers. One register gives a two-byte buffer that
                        // ToUInt32 rejects, which yields null. With more than two under AB_CD, the
                        // four bytes read come from the last two registers.
                        uint timestamp = BitConverter.ToUInt32(GetByteArray(inputs, channel.Source.GetByteOrder()), 0);
                        DateTime dt42 = Convert.ToDateTime(Strings.Constants.epoch1970);
                        DateTime dt43 = dt42.AddSeconds(timestamp);
                        return dt43.ToString(Strings.Constants.format_03);
                    case ModbusDataTypes.UInt8: //51
                        {
                            // Low byte only: 0x01FF gives 255.
                            byte uint8EnumVal = (byte)inputs[0];
                            return ProcessDouble(uint8EnumVal, channel, convSep1, convSep2, lastValueStr, out deltaValue);
                        }
                    case ModbusDataTypes.UInt16: //52
                        return inputs.Length != 1 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToUInt16(GetByteArray(inputs, ByteOrder.AB_CD), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.UInt32: //53
                        return inputs.Length != 2 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToUInt32(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.UInt64: //54
                        return inputs.Length != 4 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToUInt64(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.Float: //61
                        return inputs.Length != 2 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToSingle(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.Double: //62
                        return inputs.Length != 4 ? Strings.Constants.errorValue : ProcessDouble(BitConverter.ToDouble(GetByteArray(inputs, channel.Source.GetByteOrder()), 0), channel, convSep1, convSep2, lastValueStr, out deltaValue);
                    case ModbusDataTypes.DateTime: //63
                        return ProcessModbusDateTime(inputs, channel, out deltaValue);
                    // Types with no case here, including enum values not listed, land here. The
                    // log line is written on every call while tracing is on; only the Trace
                    // warning is limited to once per alias.
                    default:
                        if (traceEnabled)
                            Log.WriteLine(Strings.Constants.traceString + channel.SourceId + channel.Name);
                        if (!typeConversionWarningChannels.Contains(channel.Alias))
                        {
                            Trace.Insert(channel.SourceId, LogLevel.Warning, LogCategory.Communication, Strings.Constants.LineItf, string.Format(Strings.Constants.InvalidModbusMap, channel.Source.Description, channel.Alias, channel.ModbusDataType));
                            typeConversionWarningChannels.Add(channel.Alias); //so that tracing happens only once
                        }
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Every failure is traced as FatalError on every call, without the once-per-alias
                // limit, and yields null.
                if (traceEnabled)
                    Log.WriteLine(Strings.Constants.trace2String + ex.Message);
                Trace.Insert(channel.SourceId, LogLevel.FatalError, LogCategory.Communication, Strings.Constants.LineItf, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Converts text already read from the device. Text that IsNullOrWhiteSpace accepts gives
        /// an empty string rather than null; text that does not fit the type ends in the shared
        /// warning and null.
        /// </summary>
        public static string ProcessValue(string value, Channel channel, string convSep1, string convSep2, string lastValueStr, out string deltaValue)
        {
            deltaValue = "";

            try
            {
                if (value.IsNullOrWhiteSpace())
                {
                    return "";
                }
                else
                {
                    switch (channel.ModbusDataType)
                    {
                        case ModbusDataTypes.Bit: //0
                            int valInt32;
                            // Integer text returns its int form; otherwise bool text maps to one
                            // of two constants, and anything else breaks out to the warning below.
                            if (int.TryParse(CommonFunctions.ToOSLocale(value, convSep1, convSep2), out valInt32))
                                return valInt32.ToString();
                            else
                            {
                                bool valBool;
                                if (bool.TryParse(CommonFunctions.ToOSLocale(value, convSep1, convSep2), out valBool))
                                    return valBool ? Strings.Constants.yes : Strings.Constants.errorValue;
                                else
                                    break;
                            }
                        case ModbusDataTypes.Char: //11
                            return value;
                        // Int64 and UInt64 have no case in this switch, so their text falls
                        // through to the warning and null.
                        case ModbusDataTypes.Int8: //21
                        case ModbusDataTypes.Int16: //22
                        case ModbusDataTypes.Int32: //23
                        case ModbusDataTypes.Real: //31
                        case ModbusDataTypes.UInt8: //51
                        case ModbusDataTypes.UInt16: //52
                        case ModbusDataTypes.UInt32: //53
                        case ModbusDataTypes.Float: //61
                        case ModbusDataTypes.Double: //62
                            double valDouble;
                            // Parsed in the current culture after ToOSLocale has adjusted the
                            // separators, then scaled, offset and rounded like register values.
                            if (double.TryParse(CommonFunctions.ToOSLocale(value, convSep1, convSep2), out valDouble))
                                return ProcessDouble(valDouble, channel, convSep1, convSep2, lastValueStr, out deltaValue);
                            else
                                break;
                        // Time texts are returned exactly as read, with no check.
                        case ModbusDataTypes.RealBasedTime: //41
                            return value;
                        case ModbusDataTypes.IntBasedTime: //42
                            return value;
                        case ModbusDataTypes.DateTime: //63
                            return value;
                    }

                    // Reached through a break above or by a type with no case. Because the alias
                    // list is shared, a warning from either overload silences the other for that
                    // alias.
                    if (traceEnabled)
                        Log.WriteLine(Strings.Constants.traceString + channel.SourceId + channel.Name);
                    if (!typeConversionWarningChannels.Contains(channel.Alias))
                    {
                        Trace.Insert(channel.SourceId, LogLevel.Warning, LogCategory.Communication, Strings.Constants.LineItfValue, String.Format(Strings.Constants.invalidModbusMapWithoutEquipmentName, value, channel.Source.Description, channel.Alias, channel.ModbusDataType));
                        typeConversionWarningChannels.Add(channel.Alias); //so that tracing happens only once
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                if (traceEnabled)
                    Log.WriteLine(Strings.Constants.trace3String + ex.Message);
                Trace.Insert(channel.SourceId, LogLevel.FatalError, LogCategory.Communication, Strings.Constants.LineItfValue, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Each register holds two characters, low byte first: halves '42' and '41' of the padded
        /// text append 'A' and then 'B'. A zero low byte ends the string before anything is
        /// appended from that register; a zero high byte ends it right after the low byte's
        /// character.
        /// </summary>
        private static string ProcessModbusChar(ushort[] inputs)
        {
            var strBldr = new StringBuilder();
            int cnt;
            string tmpBin;
            char val, id;
            for (cnt = 0; cnt < inputs.Length; cnt++)
            {
                // Padded on the left to four characters so that Substring can take two halves;
                // each half is parsed as hexadecimal.
                tmpBin = inputs[cnt].ToString(Strings.Constants.format_04);
                while (tmpBin.Length < 4)
                    tmpBin = string.Concat(Strings.Constants.zero, tmpBin);

                val = (char)Convert.ToInt32(tmpBin.Substring(0, 2), 16);
                id = (char)Convert.ToInt32(tmpBin.Substring(2, 2), 16);

                if (id == (Char)0)
                    break;

                strBldr.Append(id);

                if (val == (Char)0)
                    break;

                strBldr.Append(val);
            }
            
            return strBldr.ToString();
        }

        /// <summary>
        /// Needs exactly three registers, otherwise it returns an empty string rather than
        /// errorValue. Bytes 0 to 5 are printed after the prefix, byte 0 as a plain number and the
        /// rest with format_02, with a space after the third. Under AB_CD byte 0 is the low byte of
        /// the last register; under CD_AB it is the low byte of the first.
        /// </summary>
        private static string ProcessModbusDateTime(ushort[] inputs, Channel channel, out string deltaValue)
        {
            deltaValue = "";

            if (inputs.Length != 3)
                return "";
            byte[] tmpBytes = GetByteArray(inputs, channel.Source.GetByteOrder());

            return string.Concat(Strings.Constants.dateTimePrefix, tmpBytes[0], tmpBytes[1].ToString(Strings.Constants.format_02), tmpBytes[2].ToString(Strings.Constants.format_02), " ",
                tmpBytes[3].ToString(Strings.Constants.format_02), tmpBytes[4].ToString(Strings.Constants.format_02), tmpBytes[5].ToString(Strings.Constants.format_02));
        }

        private static string ProcessDouble(double value, Channel channel, string convSep1, string convSep2, string lastValueStr, out string deltaValue)
        {
            deltaValue = "";

            // A factor within 1e-06 of zero or of one means no scaling, so a factor of 0 leaves
            // the value as it is instead of zeroing it; a factor of 0.1 turns 1234 into 123.4.
            if (Math.Abs(channel.PreMultiplicationFactor) > 1e-06)
            {
                if (Math.Abs(channel.PreMultiplicationFactor - 1d) > 1e-06)
                    value *= channel.PreMultiplicationFactor;
            }

            // In effect the offset is added only when it has a value other than zero, e.g. 123.4
            // with an offset of -3 gives 120.4.
            if (channel.OffSet != null && (channel.OffSet != 0 || !channel.OffSet.HasValue))
                value += (double)channel.OffSet.Value;

            // The delta uses the scaled and offset value before its own rounding, so 12.5 against
            // a last value of '10' gives 2.5. The last value is parsed in the current culture as
            // it is. A blank last value leaves deltaValue empty; one that does not parse leaves
            // errorValue.
            if (channel.Calculated)
            {
                if (!lastValueStr.IsNullOrWhiteSpace())
                {
                    double lastValue;
                    deltaValue = Strings.Constants.errorValue;
                    if (double.TryParse(lastValueStr, out lastValue))
                    {
                        double delta = Math.Round(value - lastValue, 4);
                        deltaValue = CommonFunctions.ToOSLocale(delta.ToString(Strings.Constants.format_06), convSep1, convSep2);
                    }
                }
            }

            // Rounded to four places, formatted with format_06, separators swapped, then any
            // exponent form expanded into plain digits.
            double val = Math.Round(value, 4);
            return ToLongString(CommonFunctions.ToOSLocale(val.ToString(Strings.Constants.format_06), convSep1, convSep2));
        }

        /// <summary>
        /// Splits each register into low/high bytes, then reorders for BitConverter on this
        /// little-endian host. AB_CD (big endian) reverses the whole buffer, e.g. words {0x0102,0x0304}
        /// become bytes 04 03 02 01. Returns null on empty input or an unknown order.
        /// </summary>
        internal static byte[] GetByteArray(ushort[] inputs, ByteOrder byteOrder)
        {
            byte[] rawBytes = null;
            byte[] orderedBytes = null;
            int tmpCnt = 0, tmpCnt2 = 0;

            if (inputs == null || inputs.Length < 1)
                return null;

            // rawBytes holds each register low byte first on a little-endian host; tmpCnt2 +
            // tmpCnt is always 2k, the first byte of register k.
            rawBytes = new byte[inputs.Length * 2];
            tmpCnt = 0;
            for (tmpCnt2 = 0; tmpCnt2 < inputs.Length; tmpCnt2++)
            {
                rawBytes[tmpCnt2 + tmpCnt] = BitConverter.GetBytes(inputs[tmpCnt2])[0];
                rawBytes[tmpCnt2 + tmpCnt + 1] = BitConverter.GetBytes(inputs[tmpCnt2])[1];
                tmpCnt++;
            }
            orderedBytes = new byte[inputs.Length * 2];

            switch (byteOrder)
            {
                case ByteOrder.AB_CD:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < inputs.Length; tmpCnt2++)
                    {
                        // Index len - 1 - 2k puts register k's bytes into word slot n - 1 - k,
                        // still low byte first, so only the word order is reversed.
                        orderedBytes[Math.Abs(tmpCnt2 + 1 - rawBytes.Length) - tmpCnt] = rawBytes[tmpCnt2 + tmpCnt + 1];
                        orderedBytes[Math.Abs(tmpCnt2 + 1 - rawBytes.Length) - tmpCnt - 1] = rawBytes[tmpCnt2 + tmpCnt];
                        tmpCnt++;
                    }
                    return orderedBytes;
                case ByteOrder.BA_DC:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < inputs.Length; tmpCnt2++)
                    {
                        // Word order reversed and bytes swapped within each word: {0x0102, 0x0304}
                        // gives 03 04 01 02, which reads as Int32 0x02010403.
                        orderedBytes[Math.Abs(tmpCnt2 + 1 - rawBytes.Length) - tmpCnt] = rawBytes[tmpCnt2 + tmpCnt];
                        orderedBytes[Math.Abs(tmpCnt2 + 1 - rawBytes.Length) - tmpCnt - 1] = rawBytes[tmpCnt2 + tmpCnt + 1];
                        tmpCnt++;
                    }
                    return orderedBytes;
                case ByteOrder.CD_AB:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < inputs.Length; tmpCnt2++)
                    {
                        // Bytes kept as read, 02 01 04 03, so the second register becomes the high
                        // word: Int32 0x03040102.
                        orderedBytes[tmpCnt2 + tmpCnt] = rawBytes[tmpCnt2 + tmpCnt];
                        orderedBytes[tmpCnt2 + tmpCnt + 1] = rawBytes[tmpCnt2 + tmpCnt + 1];
                        tmpCnt++;
                    }
                    return orderedBytes;
                case ByteOrder.DC_BA:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < inputs.Length; tmpCnt2++)
                    {
                        // Bytes swapped within each word with word order kept, 01 02 03 04: Int32
                        // 0x04030201.
                        orderedBytes[tmpCnt2 + tmpCnt] = rawBytes[tmpCnt2 + tmpCnt + 1];
                        orderedBytes[tmpCnt2 + tmpCnt + 1] = rawBytes[tmpCnt2 + tmpCnt];
                        tmpCnt++;
                    }
                    return orderedBytes;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A negative count is taken by its size, so -2 also gives two zeros; ToLongString passes
        /// negative counts for negative exponents.
        /// </summary>
        private static string GetZeros(int zeroCount)
        {
            if (zeroCount < 0)
                zeroCount = Math.Abs(zeroCount);

            StringBuilder builder = new StringBuilder();
            for (int cnt = 0; cnt < zeroCount; cnt++)
            {
                builder.Append(Strings.Constants.zero);
            }
            return builder.ToString();
        }

        public static ushort[] GetValue(float value, ByteOrder byteOrder)
        {
            // Convert.ToInt32 rounds to the nearest integer with halves to even (2.5 gives 2) and
            // throws OverflowException outside the int range. The two registers carry that
            // integer, so 5.0 under AB_CD gives {0x0000, 0x0005}.
            return GetUshortArray(BitConverter.GetBytes(Convert.ToInt32(value)), byteOrder);
        }

        public static ushort[] GetValue(short value, ByteOrder byteOrder)
        {
            // Gives one register; under AB_CD the short keeps its value, e.g. 0x0102 stays 0x0102.
            return GetUshortArray(BitConverter.GetBytes(value), byteOrder);
        }

        private static string ToLongString(string input)
        {
            // For '1.5E+05' the digits '15' are followed by 5 - 1 = 4 zero constants. For
            // '1.5E-05' they are preceded by the zero constant, the separator and four zero
            // constants, because -5 + 1 = -4 is taken as 4.
            if (!input.Contains(Strings.Constants.eNotation))
                return input;

            bool neg = false;
            // The sign is removed first, so the mantissa split sees only digits and the separator;
            // it is put back at the end.
            if (input[0] == '-')
            {
                input = input.Remove(0, 1);
                neg = true;
            }

            // Only the first character of the culture's decimal separator is used to split the
            // mantissa.
            string decSep = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            char decSepChar = decSep.ToCharArray()[0];

            string[] parts = input.Split('E');
            string[] subparts = parts[0].Split(decSepChar);
            if (subparts.Length == 1)
            {
                // A mantissa without a separator gets the zero constant as its fraction.
                subparts = new string[] { parts[0], Strings.Constants.zero };
            }
            int exp = Convert.ToInt32(parts[1]);
            string result = subparts[0] + subparts[1];
            if (exp > 0)
            {
                result = result + GetZeros(exp - subparts[1].Length);
            }
            else
            {
                result = String.Concat(Strings.Constants.zero, decSepChar, GetZeros(exp + subparts[0].Length), result);
                result = result.TrimEnd('0');
            }

            if (neg)
                result = string.Concat(Strings.Constants.minus, result);

            return result;
        }

        /// <summary>
        /// Reorders bytes with the same slot formulas as GetByteArray, then pairs them into
        /// registers. An empty array or an unknown order gives null, and an even byte count is
        /// expected.
        /// </summary>
        internal static ushort[] GetUshortArray(byte[] inputs, ByteOrder byteOrder)
        {
            ushort[] shortInputs = null;
            byte[] tmpInputs = null;
            int tmpCnt = 0, tmpCnt2 = 0;

            if (inputs == null || inputs.Length < 1)
                return null;
            shortInputs = new ushort[inputs.Length / 2];
            tmpInputs = new byte[inputs.Length];

            switch (byteOrder)
            {
                case ByteOrder.AB_CD:
                    tmpCnt = 0;
                    // Pair order is reversed: the int 5's bytes 05 00 00 00 become 00 00 05 00,
                    // i.e. registers {0x0000, 0x0005}.
                    for (tmpCnt2 = 0; tmpCnt2 < shortInputs.Length; tmpCnt2++)
                    {
                        tmpInputs[Math.Abs(tmpCnt2 + 1 - inputs.Length) - tmpCnt] = inputs[tmpCnt2 + tmpCnt + 1];
                        tmpInputs[Math.Abs(tmpCnt2 + 1 - inputs.Length) - tmpCnt - 1] = inputs[tmpCnt2 + tmpCnt];
                        tmpCnt++;
                    }
                    break;
                case ByteOrder.BA_DC:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < shortInputs.Length; tmpCnt2++)
                    {
                        tmpInputs[Math.Abs(tmpCnt2 + 1 - inputs.Length) - tmpCnt] = inputs[tmpCnt2 + tmpCnt];
                        tmpInputs[Math.Abs(tmpCnt2 + 1 - inputs.Length) - tmpCnt - 1] = inputs[tmpCnt2 + tmpCnt + 1];
                        tmpCnt++;
                    }
                    break;
                case ByteOrder.CD_AB:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < shortInputs.Length; tmpCnt2++)
                    {
                        tmpInputs[tmpCnt2 + tmpCnt] = inputs[tmpCnt2 + tmpCnt];
                        tmpInputs[tmpCnt2 + tmpCnt + 1] = inputs[tmpCnt2 + tmpCnt + 1];
                        tmpCnt++;
                    }
                    break;
                case ByteOrder.DC_BA:
                    tmpCnt = 0;
                    for (tmpCnt2 = 0; tmpCnt2 < shortInputs.Length; tmpCnt2++)
                    {
                        tmpInputs[tmpCnt2 + tmpCnt] = inputs[tmpCnt2 + tmpCnt + 1];
                        tmpInputs[tmpCnt2 + tmpCnt + 1] = inputs[tmpCnt2 + tmpCnt];
                        tmpCnt++;
                    }
                    break;
                default:
                    return null;
            }

            tmpCnt2 = 0;
            // Each pair is read low byte first on a little-endian host, so bytes 05 00 give
            // 0x0005.
            for (tmpCnt = 0; tmpCnt < tmpInputs.Length; tmpCnt += 2)
            {
                byte[] input = new byte[2];
                input[0] = tmpInputs[tmpCnt];
                input[1] = tmpInputs[tmpCnt + 1];
                shortInputs[tmpCnt2] = BitConverter.ToUInt16(input, 0);
                tmpCnt2++;
            }
            return shortInputs;
        }
    }
}
