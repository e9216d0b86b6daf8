using log4net;
using PrintSet6.Data.Object.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using PrintSet6.File.Operation;
using PrintSet6.Data.Object.Wpf;

namespace PrintSet6.Communication.Operation.Helper
{
    /// <summary>
    /// Static helpers for checking printer replies, building device queries, checksumming and
    /// writing file packets, and reading battery and language details from system-info XML.
    /// </summary>
    public class OperationHelper
    {
        #region Field

        /// <summary>
        /// The log
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(type: typeof(OperationHelper));

        #endregion Field

        #region Public method

        /// <summary>
        /// Validate the response of DeviceInfo query.
        /// </summary>
        /// <param name="response">response</param>
        /// <returns>true or false</returns>
        public static bool ValidateDevInfoResponse(StringBuilder response)
        {
            // A null response counts as failure; any reply with Status="OK" anywhere in its text
            // passes, whatever the action.
            return response is not null && response.ToString().Contains(value: "Status=\"OK\"");
        }

        /// <summary>
        /// Validates the HCD connect response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        public static bool ValidateHcdConnectResponse(StringBuilder response)
        {
            if (response is null) return false;
            var result = response.ToString();
            // "ERROR" contains "ERR", so the second test never changes the result; a reply passes
            // only if it says "Connected" and holds no "ERR" in upper case.
            return !result.Contains(value: "ERR") && !result.Contains(value: "ERROR") && result.Contains(value: "Connected");
        }

        /// <summary>
        /// Validates the test label response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        public static bool ValidateTestLabelResponse(StringBuilder response)
        {
            // Upper-casing makes the test case-insensitive, so "err" or "Error" anywhere in the
            // reply fails it.
            return response is not null && !response.ToString().ToUpper().Contains(value: "ERR");
        }

        /// <summary>
        /// Builds the query.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="queryString">The query string.</param>
        /// <returns></returns>
        public static string BuildQuery(string cmd, string queryString)
        {
            // Empty items are skipped, so "a,,b" gives two Option elements and "" gives none,
            // leaving {0} in cmd filled with an empty string.
            var items = queryString.Split(separator: ',');
            var options = string.Empty;
            for (var index = 0; index < items.Length; ++index)
            {
                if (items[index] != string.Empty)
                    options = options + "<Option>" + items[index] + "</Option>";
            }

            // cmd must hold a {0} placeholder and no other unescaped braces, or string.Format
            // throws FormatException.
            return string.Format(format: cmd, args: options);
        }

        /// <summary>
        /// Writes to temporary file.
        /// </summary>
        /// <param name="fileInfoType">Type of the file information.</param>
        /// <param name="content">The content.</param>
        /// <param name="isTrimming">if set to <c>true</c> [is trimming].</param>
        /// <exception cref="System.Exception">Error on writing data to temporary file.</exception>
        public static void WriteToTempFile(FileInfoType fileInfoType, StringBuilder content, bool isTrimming = false)
        {
            try
            {
                var fileContentToWrite = isTrimming ? content.ToString().Trim() : content.ToString();
                // WriteAllText replaces any earlier content of the temp file for this type rather
                // than appending to it.
                System.IO.File.WriteAllText(path: FileHelper.GetTempFile(type: fileInfoType), contents: fileContentToWrite);
            }
            catch (Exception ex)
            {
                _log.Error(message: ex);
                // The error is logged here and rethrown unchanged, so callers still see the
                // original exception.
                throw;
            }
        }

        /// <summary>
        /// Matches the response.
        /// </summary>
        /// <param name="input">The text searched.</param>
        /// <param name="pattern">The regular expression.</param>
        /// <param name="regexOptions">The regex options.</param>
        /// <returns></returns>
        public static Match MatchResponse(string input, string pattern, RegexOptions regexOptions)
        {
            return Regex.Match(input: input, pattern: pattern, options: regexOptions);
        }

        /// <summary>
        /// Gets the printer label option.
        /// </summary>
        /// <param name="testLabelResponse">The test label response.</param>
        /// <param name="responsePattern">The response pattern.</param>
        /// <returns></returns>
        public static int GetPrinterLabelOption(StringBuilder testLabelResponse, string responsePattern)
        {
            var response = testLabelResponse.ToString();
            var result = 0;
            // Groups["result"] returns an empty value when nothing matches or the pattern has no
            // such group, and that leads to 0 below.
            var attributes = MatchResponse(input: response, pattern: responsePattern, regexOptions: RegexOptions.Singleline).Groups[groupname: "result"].Value;
            // Only text of the form Select="n" is read; anything else leaves the option at 0.
            if (attributes.Trim().StartsWith(value: "Select="))
            {
                // Select="3" becomes 3; Convert.ToInt32 throws FormatException on a value that is
                // not a number.
                result = Convert.ToInt32(value: attributes.Trim().Replace(oldValue: "Select=", newValue: "").Replace(oldValue: "\"", newValue: ""));
            }

            return result;
        }

        /// <summary>
        /// Calculates the size of the packet.
        /// </summary>
        /// <param name="hardwarePlatform">The hardware platform.</param>
        /// <param name="dataPacketSize">The request data packet size of Printer .</param>
        /// <returns></returns>
        public static int CalculatePacketSize(string hardwarePlatform, string dataPacketSize)
        {
            // The first run of digits in hardwarePlatform picks the default: 3 gives 102400 bytes,
            // any other number gives 4096, and a name with no digits throws FormatException.
            var defaultPacketSize = Convert.ToInt32(value: Regex.Match(pattern: @"\d+", input: hardwarePlatform).Value) == 3 ? 102400 : 4096;
            // A parsable requested size is capped at 102400 and is used even on other platforms,
            // so "8192" gives 8192; an unparsable one falls back to the platform default.
            return int.TryParse(s: dataPacketSize, result: out var dataPacketSizeInt) ? Math.Min(val1: dataPacketSizeInt, val2: 102400) : defaultPacketSize;
        }

        /// <summary>
        /// Calculates the CRC.
        /// </summary>
        /// <param name="writeBytes">The write bytes.</param>
        /// <returns></returns>
        public static int CalculateCRC(byte[] writeBytes)
        {
            var crc = 0;
            for (uint index = 0; index < writeBytes.Length; ++index)
            {
                // Each byte is folded in as two 4-bit halves, low nibble first; 4225 is 0x1081,
                // the step of a nibble-wise CCITT CRC. An empty array gives 0.
                crc = (crc >> 4) ^ (((writeBytes[index] ^ crc) & 15) * 4225);
                crc = (crc >> 4) ^ (((writeBytes[index] >> 4 ^ crc) & 15) * 4225);
            }

            return crc;
        }
        /// <summary>
        /// Calculates the CCITT CRC.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static ushort CrcCCITT(string data)
        {
            // ASCIIEncoding turns every non-ASCII character into '?' before the checksum is taken.
            return CrcCCITT16(data: new ASCIIEncoding().GetBytes(s: data));
        }

        /// <summary>
        /// Calculates the CCITT CRC.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static uint CrcCCITT(byte[] data)
        {
            var crc = 0;
            for (uint index = 0; index < data.Length; ++index)
            {
                crc = (crc >> 4) ^ (((data[index] ^ crc) & 15) * 4225);
                crc = (crc >> 4) ^ (((data[index] >> 4 ^ crc) & 15) * 4225);
            }

            // Same nibble steps as CalculateCRC; the result is returned as uint with the same
            // value.
            return (uint)crc;
        }

        /// <summary>
        /// Calculates the 16-bit CCITT CRC.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static ushort CrcCCITT16(byte[] data)
        {
            var crc = 0;
            // A ushort index wraps at 65535, so for arrays longer than that this loop never ends.
            for (ushort index = 0; index < data.Length; ++index)
            {
                crc = (crc >> 4) ^ (((data[index] ^ crc) & 15) * 4225);
                crc = (crc >> 4) ^ (((data[index] >> 4 ^ crc) & 15) * 4225);
            }

            // The cast keeps only the low 16 bits of the running value.
            return (ushort)crc;
        }

        /// <summary>
        /// Processes the packet.
        /// </summary>
        /// <param name="printerFileName">Name of the printer file.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="match">The match.</param>
        /// <param name="count">The count.</param>
        /// <param name="packetSize">Size of the packet.</param>
        /// <param name="data">The data.</param>
        /// <param name="size">The size.</param>
        /// <param name="crc">The CRC.</param>
        /// <returns></returns>
        public static string ProcessPacket(string printerFileName, System.IO.BinaryWriter writer, Match match, ref int count, ref int packetSize, string data, int size, int crc)
        {
            var status = "ERROR";
            // The last three characters of the name choose the decoding, so names shorter than
            // three characters throw; "logo.png" gives "png".
            var fileExt = printerFileName.Substring(startIndex: printerFileName.Length - 3);
            if (fileExt == "ico" || fileExt == "png")
            {
                // Packets for ico and png files arrive as Base64 and are decoded to bytes before
                // size and CRC checks; invalid Base64 throws FormatException.
                var decode = Convert.FromBase64String(s: data);
                if (decode is not null && ValidatePacket(data: decode, size: size, crc: crc))
                {
                    status = WritePacketData(writer: writer, data: decode, count: ref count, packetSize: ref packetSize, size: size);
                }
            }
            else
            {
                // Other files are checked and written as their UTF-8 bytes, so size and crc must
                // be counted in UTF-8 bytes, not characters.
                if (ValidatePacket(data: data, size: size, crc: crc))
                    status = WritePacketData(writer: writer, data: System.Text.Encoding.UTF8.GetBytes(s: data), count: ref count, packetSize: ref packetSize, size: size);
            }

            // Returns "OK" only when the packet was written; otherwise "ERROR" and the writer is
            // left untouched.
            return status;
        }

        /// <summary>
        /// Validates the packet.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="size">The size.</param>
        /// <param name="crc">The CRC.</param>
        /// <returns></returns>
        public static bool ValidatePacket(byte[] data, int size, int crc)
        {
            // A shorter packet fails; a longer one is checked on its first size bytes.
            if (data.Length != size)
            {
                _log.Debug(message: $"TransferFile: Data packet size mismatch. Expected {size}, got {data.Length}.");
                // WritePacketData writes only the first size bytes of a packet longer than
                // expected, so the CRC is checked on them.
                if (data.Length > size)
                {
                    _log.Debug(message: "TransferFile: Data packet was longer than expected");
                    return crc == CrcCCITT(data: data[..size]);
                }
            }
            else
            {
                // crc is compared as a signed int against the uint checksum, so they match only
                // while the checksum fits in a non-negative int.
                if (crc == CrcCCITT(data: data)) return true;
                _log.Debug(message: "TransferFile: CRC error!");
            }

            return false;
        }

        /// <summary>
        /// Validates the packet.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="size">The size.</param>
        /// <param name="crc">The CRC.</param>
        /// <returns></returns>
        public static bool ValidatePacket(string data, int size, int crc)
            => ValidatePacket(data: Encoding.UTF8.GetBytes(s: data), size: size, crc: crc);

        /// <summary>
        /// Writes the packet data.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="data">The data.</param>
        /// <param name="count">The count.</param>
        /// <param name="packetSize">Size of the packet.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public static string WritePacketData(System.IO.BinaryWriter writer, byte[] data, ref int count, ref int packetSize, int size)
        {
            // The first packet sets the stride for all later ones, so every packet except a last
            // short one must be this long.
            if (count == 1 && packetSize == 0)
                packetSize = size;
            // Packet n starts at (n-1)*packetSize; with a stride of 4096, packet 3 starts at byte
            // 8192.
            var offset = (count - 1) * packetSize;
            // Whole packets of zeros are written until the stream reaches or passes the target
            // offset.
            while (offset > writer.BaseStream.Position)
                writer.Write(buffer: new byte[packetSize], index: 0, count: packetSize);
            // If the zero fill overshot, or an earlier packet is being resent, the position is
            // moved back to the exact offset.
            if (offset != writer.BaseStream.Position)
                writer.BaseStream.Position = offset;
            // Writes exactly size bytes; data shorter than size throws ArgumentException.
            writer.Write(buffer: data, index: 0, count: size);
            ++count;
            return "OK";
        }

        /// <summary>
        /// Tells whether the system information holds a battery value.
        /// </summary>
        /// <param name="systemInfoResponse">The system information response.</param>
        public static bool HasBatteryInfo(StringBuilder systemInfoResponse)
        {
            try
            {
                // The reply must be one well-formed XML element with BatteryLifePercent as a
                // direct child; XML that will not parse is logged and rethrown.
                var batteryInfoElement = XElement.Parse(text: systemInfoResponse.ToString())
                   .Element(name: "BatteryLifePercent");

                if (batteryInfoElement is null || string.IsNullOrWhiteSpace(value: batteryInfoElement.Value))
                    return false;

                string processedBatteryLifePercent = RemoveCharacters(input: batteryInfoElement.Value, charsToRemove: ['\n', '\r', ' ']);

                // Returns only whether a battery value is present; the value itself is not stored
                // or returned.
                return !string.IsNullOrEmpty(value: processedBatteryLifePercent?.Trim());
            }
            catch (Exception ex)
            {
                _log.Error(message: ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the current printer language.
        /// </summary>
        /// <param name="systemInfoResponse">The system information response.</param>
        /// <returns></returns>
        public static string GetCurrentPrinterLanguage(StringBuilder systemInfoResponse)
        {
            try
            {
                // Throws NullReferenceException when there is no CommandLanguage child; this is
                // logged and rethrown like a parse error.
                return XElement.Parse(text: systemInfoResponse.ToString())
                          .Element(name: "CommandLanguage").Value;
            }
            catch (Exception ex)
            {
                _log.Error(message: ex);
                throw;
            }
        }

        /// <summary>
        /// Get Alias filename based on printer language.
        /// </summary>
        /// <param name="language">language</param>
        /// <returns></returns>
        public static string GetAliasFileNameBasedOnCommandLanguage(string language)
        {
            // Matching ignores case; a null language and any unlisted language both give an empty
            // file name.
            language = language?.ToUpper();
            if (language == "IPL")
            {
                return "IPLFNT.ALS";
            }
            else if (language == "ESIM")
            {
                return "ESIMFNT.ALS";
            }
            else if (language == "ESCP")
            {
                return "ESCPFNT.ALS";
            }
            else if (language == "XSIM")
            {
                return "XSIMFNT.ALS";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Gets the alias file path.
        /// </summary>
        /// <returns></returns>
        public static List<Alias> GetAliasFilePath()
        {
            // Reads the STATUS_XML temp file, so a GetFiles reply must have been written there
            // first; each direct File child becomes one alias.
            return XElement.Parse(text: System.IO.File.ReadAllText(path: FileHelper.GetTempFile(type: FileInfoType.STATUS_XML))).Elements(name: "File")
             .Select(selector: (file) =>
             {
                 return new Alias
                 {
                     Name = file.Attribute(name: "Path")?.Value,
                     FilePath = file.Attribute(name: "Path")?.Value,
                     Type = file.Attribute(name: "Type")?.Value,
                     FileName = GetAliasFileNameBasedOnCommandLanguage(language: file.Attribute(name: "Type")?.Value),
                     Size = int.Parse(s: file.Attribute(name: "Size")?.Value ?? "0"),
                     RemoveFromPrinter = false,
                 };
             }).ToList();
        }
        #region Utility methods

        /// <summary>
        /// Remove unwanted characters.
        /// </summary>
        public static string RemoveCharacters(string input, char[] charsToRemove)
        {
            foreach (char c in charsToRemove)
            {
                // A null input stays null instead of throwing.
                input = input?.Replace(oldValue: c.ToString(), newValue: "");
            }
            return input;
        }

        /// <summary>
        /// Updates the battery information.
        /// </summary>
        /// <param name="batteryResponse">The battery response.</param>
        public static void UpdateBatteryInfo(StringBuilder batteryResponse)
        {
            try
            {
                // All text in the reply is joined, then split on spaces, so each token is read as
                // a key=value pair.
                foreach (var item in XElement.Parse(text: batteryResponse.ToString())
                    .Value.Trim()
                    .Split(separator: new char[] { ' ' },
                    options: StringSplitOptions.RemoveEmptyEntries))
                {
                    if (item.StartsWith(value: "extPower="))
                    {
                        // Only the first extPower= token counts; external power is on only when
                        // its value is exactly "1". A reply without that token leaves the flag as
                        // it was.
                        Data.Object.Helper.StaticDetails.IsExternalPowerOn = item.Split(separator: new char[] { '=' })[1].Trim() == "1";
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(message: ex);
                throw;
            }
        }

        #endregion Utility methods

        #endregion Public method
    }
}
