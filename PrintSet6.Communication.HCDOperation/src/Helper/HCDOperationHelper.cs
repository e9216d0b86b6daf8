/*
 * Static helpers that check and pick apart a printer connection's text replies, most of them XML,
 * and rebuild a file that the printer sends in numbered packets. Replies arrive as StringBuilder
 * objects. WriteToTempFile stores some of them in temp files, and GetCurrentPrinterLanguage and
 * GetAliasFilePath later read the file for their FileInfoType back, so the matching write must
 * come first. For a transfer, ProcessPacket decodes a packet, ValidatePacket checks its length and
 * a 16-bit nibble-wise CRC, and WritePacketData places it at its offset in the output stream,
 * advancing the packet counter held by the caller. Other helpers merge memory figures into the
 * system-info reply and set the external-power flag in StaticDetails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using log4net;
using PrintSet6.Data.Object.Enums;
using PrintSet6.Data.Object.Helper;
using PrintSet6.Data.Object.Wpf;
using PrintSet6.Data.Object.Xml;
using PrintSet6.File.Operation;

namespace PrintSet6.Communication.HCDOperation.Helper
{
    public class HCDOperationHelper
    {
        /// <summary>
        /// Used by the methods that catch exceptions; most of them log and rethrow, while
        /// CanCheckMemoryInfo and UpdateSystemInfoResponse log and return a fallback.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(HCDOperationHelper));
        /// <summary>
        /// Plain substring test on the raw text, so Status="OK" anywhere in the reply passes; a
        /// null builder counts as a failure.
        /// </summary>
        public static bool ValidateDevInfoResponse(StringBuilder response)
            => response != null && response.ToString().Contains("Status=\"OK\"");

        /// <summary>
        /// Case-sensitive: the reply must contain "Connected" and no "ERR"; since "ERROR" contains
        /// "ERR", the first test alone already rejects both.
        /// </summary>
        public static bool ValidateHcdConnectResponse(StringBuilder response)
        {
            if (response == null) return false;
            string res = response.ToString();
            return !res.Contains("ERR") && !res.Contains("ERROR") && res.Contains("Connected");
        }

        /// <summary>
        /// Upper-cases first, so "err", "Err" or "ERROR" anywhere rejects the reply; anything else,
        /// even empty text, passes.
        /// </summary>
        public static bool ValidateTestLabelResponse(StringBuilder response)
            => response != null && !response.ToString().ToUpper().Contains("ERR");

        /// <summary>
        /// Wraps each comma-separated value in an Option element and puts the joined result into
        /// the {0} slot of cmd. Example: "a,,b" gives
        /// "&lt;Option&gt;a&lt;/Option&gt;&lt;Option&gt;b&lt;/Option&gt;"; empty pieces are
        /// dropped, so "" leaves the slot empty. queryString must not be null.
        /// </summary>
        public static string BuildQuery(string cmd, string queryString)
        {
            var qStrings = queryString.Split(',');
            string qString = "";
            for (int i = 0; i < qStrings.Length; i++)
            {
                if (qStrings[i] != string.Empty)
                {
                    qString += $"<Option>{qStrings[i]}</Option>";
                }
            }
            // cmd is used as a format string, so any other literal braces in it must be doubled or
            // string.Format throws.
            return string.Format(cmd, qString);
        }

        /// <summary>
        /// Overwrites the temp file for fileInfoType with the reply, trimmed only when isTrimming
        /// is set.
        /// </summary>
        public static void WriteToTempFile(FileInfoType fileInfoType, StringBuilder content, bool isTrimming = false)
        {
            try
            {
                string writeContent = isTrimming ? content.ToString().Trim() : content.ToString();
                System.IO.File.WriteAllText(FileHelper.GetTempFile(fileInfoType), writeContent);
            }
            catch (System.Exception exception)
            {
                // The error is logged and rethrown, so callers still see the failed write.
                _log.Error(exception);
                throw;
            }
        }

        public static Match MatchResponse(string input, string pattern, RegexOptions regexOptions)
            => Regex.Match(input, pattern, regexOptions);

        /// <summary>
        /// The pattern must define a group named result; if nothing matches, the group is empty and
        /// 0 is returned. Example: a result of Select="2" is trimmed, stripped of the prefix and
        /// quotes, and gives 2. Non-numeric text after Select= makes Convert.ToInt32 throw.
        /// </summary>
        public static int GetPrinterLabelOption(StringBuilder testLabelResponse, string responsePattern)
        {
            string response = testLabelResponse.ToString();
            int labelOption = 0;
            string result = MatchResponse(response, responsePattern, RegexOptions.Singleline).Groups["result"].Value;
            if (result.Trim().StartsWith("Select="))
            {
                labelOption = Convert.ToInt32(result.Trim().Replace("Select=", "").Replace("\"", ""));
            }
            return labelOption;
        }

        /// <summary>
        /// The default comes from the first run of digits in hardwarePlatform, so that string must
        /// hold a digit or Convert.ToInt32 throws, even when dataPacketSize is valid.
        /// </summary>
        public static int CalculatePacketSize(string hardwarePlatform, string dataPacketSize)
        {
            // Platform number 3 gets 102400 bytes, any other number 4096.
            int defaultPacketSize = Convert.ToInt32(Regex.Match(hardwarePlatform, @"\d+").Value) == 3
                ? 102400
                : 4096;
            // A numeric dataPacketSize overrides the default and is capped at 102400: "200000"
            // gives 102400, "2048" gives 2048. Only the upper bound is applied.
            if (int.TryParse(dataPacketSize, out int dataPacketSizeInt))
            {
                dataPacketSizeInt = Math.Min(dataPacketSizeInt, 102400);
                return dataPacketSizeInt;
            }
            else
            {
                return defaultPacketSize;
            }
        }

        /// <summary>
        /// Handles each byte as two 4-bit steps, low nibble then high, multiplying the mixed nibble
        /// by 0x1081. Nibble times 0x1081 is at most 0xF78F and the shift keeps crc below 0x10000,
        /// so the result always fits in 16 bits; an empty array gives 0.
        /// </summary>
        public static int CalculateCRC(byte[] writeBytes)
        {
            var crc = 0;
            for (uint i = 0; i < writeBytes.Length; i++)
            {
                crc = (crc >> 4) ^ (((writeBytes[i] ^ crc) & 0xf) * 0x1081);
                crc = (crc >> 4) ^ ((((writeBytes[i] >> 4) ^ crc) & 0xf) * 0x1081);
            }

            return crc;
        }

        /// <summary>
        /// ASCII encoding turns characters outside that range into '?' before the checksum is
        /// taken.
        /// </summary>
        public static ushort CrcCCITT(string data)
        {
            var asciiEncoding = new ASCIIEncoding();
            byte[] writeBytes = asciiEncoding.GetBytes(data);
            return CrcCCITT16(writeBytes);
        }

        /// <summary>
        /// Same loop as CalculateCRC; ValidatePacket compares its result with the received crc, and
        /// the uint cast loses nothing because the value stays under 0x10000.
        /// </summary>
        public static uint CrcCCITT(byte[] data)
        {
            var crc = 0;
            for (uint i = 0; i < data.Length; i++)
            {
                crc = (crc >> 4) ^ (((data[i] ^ crc) & 0xf) * 0x1081);
                crc = (crc >> 4) ^ ((((data[i] >> 4) ^ crc) & 0xf) * 0x1081);
            }

            return (uint)crc;
        }

        /// <summary>
        /// Same nibble loop again; the ushort cast is lossless for the same 16-bit reason.
        /// </summary>
        public static ushort CrcCCITT16(byte[] data)
        {
            var crc = 0;
            for (int i = 0; i < data.Length; i++)
            {
                crc = (crc >> 4) ^ (((data[i] ^ crc) & 0xf) * 0x1081);
                crc = (crc >> 4) ^ ((((data[i] >> 4) ^ crc) & 0xf) * 0x1081);
            }

            return (ushort)crc;
        }

        /// <summary>
        /// Returns "OK" only when the packet validates and is written; otherwise "ERROR", with the
        /// stream, count and packetSize left as they were.
        /// </summary>
        public static string ProcessPacket(string printerFileName, BinaryWriter writer, Match match, ref int count, ref int packetSize, string data, int size, int crc)
        {
            string status = "ERROR";
            // The extension is the last three characters, so the name needs at least three
            // characters or Substring throws.
            string printerFileExtension = printerFileName.Substring(printerFileName.Length - 3);
            // Data for these extensions is Base64-decoded first, so length and CRC are checked on
            // the decoded bytes; invalid Base64 makes FromBase64String throw.
            if (StaticDetails.ExtensionsNeedsDecoding.Contains(printerFileExtension))
            {
                byte[] writeBytes = Convert.FromBase64String(data);
                if (ValidatePacket(writeBytes, size, crc))
                {
                    status = WritePacketData(writer, writeBytes, ref count, ref packetSize, size);
                }
            }
            else if (ValidatePacket(data, size, crc))
            {
                // Other files are handled as text: their UTF-8 bytes are validated and written.
                status = WritePacketData(writer, Encoding.UTF8.GetBytes(data), ref count, ref packetSize, size);
            }
            return status;
        }

        /// <summary>
        /// size is the declared length and crc the received checksum; a shorter packet always
        /// fails, and an exact one must match the CRC of all its bytes.
        /// </summary>
        public static bool ValidatePacket(byte[] data, int size, int crc)
        {
            if (data.Length != size)
            {
                _log.Debug($"TransferFile: Data packet size mismatch. Expected {size}, got {data.Length}.");
                if (data.Length > size)
                {
                    _log.Debug($"TransferFile: Data packet was longer than expected");
                    // Only the first size bytes are written, so the CRC is checked on them.
                    return crc == HCDOperationHelper.CrcCCITT(data[..size]);
                }
                return false;
            }
            else if (crc != HCDOperationHelper.CrcCCITT(data))
            {
                _log.Debug($"TransferFile: CRC error!");
                return false;
            }
            return true;
        }

        public static bool ValidatePacket(string data, int size, int crc)
            => ValidatePacket(Encoding.UTF8.GetBytes(data), size, crc);

        public static string WritePacketData(BinaryWriter writer, byte[] data, ref int count, ref int packetSize, int size)
        {
            // When no size is known yet, the first packet's length becomes the stride for every
            // later offset.
            if (count == 1 && packetSize == 0)
            {
                packetSize = size;
            }
            // count is 1-based, so packet n starts at (n-1)*packetSize; with packetSize 4096 and
            // count 3 that is 8192.
            var position = (count - 1) * packetSize;
            // Fills a gap left by missing packets with whole zero packets; from position 100 it
            // writes up to 8292, overshooting, and the seek below moves back to 8192.
            while (position > writer.BaseStream.Position)
            {
                writer.Write(new byte[packetSize], 0, packetSize);
            }
            if (position != writer.BaseStream.Position)
            {
                writer.BaseStream.Position = position;
            }
            // Writes exactly size bytes, so a longer decoded array is cut to the part
            // ValidatePacket checked; count then names the next expected packet.
            writer.Write(data, 0, size);
            count++;
            return "OK";
        }

        /// <summary>
        /// True only if BatteryLifePercent exists and still holds text once newlines, carriage
        /// returns and spaces are removed; malformed XML is logged and rethrown.
        /// </summary>
        public static bool HasBatteryInfo(StringBuilder systemInfoResponse)
        {
            try
            {
                var systemInfo = XElement.Parse(systemInfoResponse.ToString());
                var batteryInfoElement = systemInfo.Element("BatteryLifePercent");
                if (batteryInfoElement == null || string.IsNullOrWhiteSpace(batteryInfoElement.Value)) return false;
                return !string.IsNullOrEmpty(RemoveCharacters(batteryInfoElement.Value, new[] { '\n', '\r', ' ' })?.Trim());
            }
            catch (System.Exception exception)
            {
                _log.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// A missing file or CommandLanguage element throws after logging.
        /// </summary>
        public static string GetCurrentPrinterLanguage()
        {
            try
            {
                var deviceInfo = XElement.Parse(System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.DevInfo)));
                return deviceInfo.Element("CommandLanguage").Value;
            }
            catch (System.Exception exception)
            {
                _log.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Missing elements give null properties instead of an error; invalid XML throws without
        /// logging.
        /// </summary>
        public static SystemInfo GetParsedSystemInfo(StringBuilder systemInfoResponse)
        {
            var systemInfo = XElement.Parse(systemInfoResponse.ToString());
            return new SystemInfo()
            {
                PrinterImagePath = systemInfo.Element("PrinterImagePath")?.Value,
                ModelName = systemInfo.Element("ModelName")?.Value
            };
        }

        /// <summary>
        /// Case-insensitive through ToUpper; unknown languages give an empty string, and a null
        /// language throws.
        /// </summary>
        public static string GetAliasFileNameBasedOnCommandLanguage(string language)
        {
            language = language.ToUpper();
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
        /// Builds one Alias per File element of the Directory temp file; Name and FilePath both
        /// take the Path attribute.
        /// </summary>
        public static List<Alias> GetAliasFilePath()
        {
            var filesInfo = XElement.Parse(System.IO.File.ReadAllText(FileHelper.GetTempFile(FileInfoType.Directory))).Elements("File");
            // Type must be present, since a null language makes the alias lookup throw; a missing
            // Size counts as 0, and a non-numeric one makes int.Parse throw.
            return filesInfo.Select(file => new Alias
            {
                Name = file.Attribute("Path")?.Value,
                FilePath = file.Attribute("Path")?.Value,
                Type = file.Attribute("Type")?.Value,
                FileName = GetAliasFileNameBasedOnCommandLanguage(file.Attribute("Type")?.Value),
                Size = int.Parse(file.Attribute("Size")?.Value ?? "0"),
                RemoveFromPrinter = false
            }).ToList();
        }

        /// <summary>
        /// Removes every occurrence of each listed character; a null input returns null.
        /// </summary>
        public static string RemoveCharacters(string input, char[] charsToRemove)
        {
            foreach (char c in charsToRemove)
            {
                input = input?.Replace(c.ToString(), "");
            }
            return input;
        }

        /// <summary>
        /// The root text is split on spaces, and the first token starting with extPower= sets the
        /// global flag, true only for the value 1. Example: "level=80 extPower=1" sets it true;
        /// without such a token the flag keeps its old value.
        /// </summary>
        public static void UpdateBatteryInfo(StringBuilder batteryResponse)
        {
            try
            {
                var batteryInfo = XElement.Parse(batteryResponse.ToString());
                var batteryStatus = batteryInfo.Value.Trim();
                var individualBatteryStatus =
                    batteryStatus.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var batteryInfoText in individualBatteryStatus)
                {
                    if (batteryInfoText.StartsWith("extPower="))
                    {
                        var batteryInfoValue = batteryInfoText.Split('=');
                        StaticDetails.IsExternalPowerOn = batteryInfoValue[1].Trim() == "1";
                        break;
                    }
                }
            }
            catch (System.Exception exception)
            {
                _log.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Unlike the other parsers here, any failure, including a missing FirmwareVersion, is
        /// logged and reported as false instead of thrown.
        /// </summary>
        public static bool CanCheckMemoryInfo(StringBuilder systemInfoResponse)
        {
            try
            {
                var parsedSystemInfo = XElement.Parse(systemInfoResponse.ToString());
                var firmwareVersion = parsedSystemInfo.Element("FirmwareVersion").Value.Split(".");
                return ValidatePrinterData.CanFirmwareSupport(firmwareVersion, 10, 22);
            }
            catch (System.Exception exception)
            {
                _log.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Copies six RAM and flash figures from the memory reply into the system-info reply,
        /// replacing or appending each one. On any failure the original builder is returned, so no
        /// partly merged result escapes.
        /// </summary>
        public static StringBuilder UpdateSystemInfoResponse(StringBuilder memoryInfoResponse, StringBuilder systemInfoResponse)
        {
            try
            {
                var memoryDoc = XDocument.Parse(memoryInfoResponse?.ToString());
                var systemDoc = XDocument.Parse(systemInfoResponse?.ToString());

                var memoryRoot = memoryDoc.Root;
                var systemRoot = systemDoc.Root;

                // Update each element
                UpdateElement(memoryRoot, systemRoot, "RAMUsedMemInfo");
                UpdateElement(memoryRoot, systemRoot, "RAMAvailableMemInfo");
                UpdateElement(memoryRoot, systemRoot, "RAMTotalMemInfo");
                UpdateElement(memoryRoot, systemRoot, "FlashUsedMemInfo");
                UpdateElement(memoryRoot, systemRoot, "FlashAvailableMemInfo");
                UpdateElement(memoryRoot, systemRoot, "FlashTotalMemInfo");

                // Return the modified SystemInfoResponse
                return new StringBuilder(systemDoc.ToString());
            }
            catch (System.Exception exception)
            {
                _log.Error(exception);
                return systemInfoResponse;
            }
        }

        /// <summary>
        /// A missing source element yields a null value, which the append branch turns into an
        /// empty element.
        /// </summary>
        private static void UpdateElement(XElement sourceRoot, XElement targetRoot, string elementName)
        {
            var value = sourceRoot.Element(elementName)?.Value;
            var targetElement = targetRoot.Element(elementName);
            if (targetElement != null)
            {
                targetElement.SetValue(value);
            }
            else
            {
                targetRoot.Add(new XElement(elementName, value));
            }
        }
    }
}
