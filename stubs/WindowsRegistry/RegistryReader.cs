// Stand-in for the Windows registry, which these machines lack: the machine's registry is a text
// file in .reg format ([HKEY_...\...] key lines; "name"="string", @= default, dword: and hex: values),
// read whole each time its values are asked for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace WindowsRegistry
{
    public class RegistryReader
    {
        private readonly string regFilePath;

        public RegistryReader(string regFilePath)
        {
            this.regFilePath = regFilePath;
        }

        /// <summary>
        /// Every value of every key. Value is text: a string as written, a DWord as its decimal
        /// number, binary data as lowercase hex digits without separators.
        /// </summary>
        public IEnumerable<(string Key, string Name, RegistryValueKind Kind, string Value)> ReadValues()
        {
            string key = null;
            var lineNumber = 0;
            var line = new StringBuilder();
            foreach (var rawLine in File.ReadLines(regFilePath))
            {
                lineNumber++;
                // A trailing backslash continues the line, as long hex: values are written.
                var text = rawLine.Trim();
                if (text.EndsWith("\\"))
                {
                    line.Append(text, 0, text.Length - 1);
                    continue;
                }

                line.Append(text);
                text = line.ToString();
                line.Clear();
                if (text.Length == 0 || text.StartsWith(";") || text.StartsWith("Windows Registry Editor") || text == "REGEDIT4")
                {
                    continue;
                }

                if (text.StartsWith("["))
                {
                    key = text.Substring(1, text.LastIndexOf(']') - 1);
                    continue;
                }

                var pos = 0;
                string name;
                if (text.StartsWith("@"))
                {
                    name = string.Empty;
                    pos = 1;
                }
                else
                {
                    name = ReadQuoted(text, ref pos);
                }

                if (pos >= text.Length || text[pos] != '=')
                {
                    throw new FormatException($"{regFilePath}({lineNumber}): a value line reads \"name\"=data or @=data");
                }

                var data = text.Substring(pos + 1);
                if (data.StartsWith("\""))
                {
                    pos = 0;
                    yield return (key, name, RegistryValueKind.String, ReadQuoted(data, ref pos));
                }
                else if (data.StartsWith("dword:"))
                {
                    yield return (key, name, RegistryValueKind.DWord, uint.Parse(data.Substring(6), NumberStyles.HexNumber).ToString(CultureInfo.InvariantCulture));
                }
                else if (data.StartsWith("hex:"))
                {
                    yield return (key, name, RegistryValueKind.Binary, data.Substring(4).Replace(",", string.Empty).Replace(" ", string.Empty).ToLowerInvariant());
                }
                else
                {
                    throw new FormatException($"{regFilePath}({lineNumber}): unsupported value data {data}");
                }
            }
        }

        /// <summary>
        /// Reads the quoted string that starts at pos, undoing \\ and \" escapes, and leaves pos
        /// after its closing quote.
        /// </summary>
        private static string ReadQuoted(string text, ref int pos)
        {
            var value = new StringBuilder();
            for (pos++; pos < text.Length && text[pos] != '"'; pos++)
            {
                if (text[pos] == '\\' && pos + 1 < text.Length)
                {
                    pos++;
                }

                value.Append(text[pos]);
            }

            pos++;
            return value.ToString();
        }
    }
}
