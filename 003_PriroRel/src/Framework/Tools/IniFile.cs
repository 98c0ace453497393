using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Tools
{
    /// <summary>
    /// An ini file: "[section]" lines and "key=value" lines under them. Values are read from the
    /// file when it is opened; writes change the values in memory until Save writes the file.
    /// </summary>
    public class IniFile
    {
        readonly string _FileName;
        readonly Dictionary<string, Dictionary<string, string>> _Sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A missing file gives an empty ini.
        /// </summary>
        public IniFile(string fileName)
        {
            _FileName = fileName;
            if (!File.Exists(fileName))
                return;
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = GetSection(line.Substring(1, line.Length - 2).Trim());
                else if (section != null && line.IndexOf('=') > 0)
                    section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        Dictionary<string, string> GetSection(string name)
        {
            Dictionary<string, string> s;
            if (!_Sections.TryGetValue(name, out s))
                _Sections[name] = s = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            return s;
        }

        public string ReadString(string section, string key, string def)
        {
            Dictionary<string, string> s;
            string v;
            return _Sections.TryGetValue(section, out s) && s.TryGetValue(key, out v) ? v : def;
        }

        public void WriteString(string section, string key, string value)
        {
            GetSection(section)[key] = value ?? "";
        }

        /// <summary>
        /// "1" or "true" is true, "0" or "false" false; anything else gives def.
        /// </summary>
        public bool ReadBool(string section, string key, bool def)
        {
            string v = ReadString(section, key, null);
            if (v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase))
                return true;
            if (v == "0" || string.Equals(v, "false", StringComparison.OrdinalIgnoreCase))
                return false;
            return def;
        }

        public void WriteBool(string section, string key, bool value)
        {
            WriteString(section, key, value ? "1" : "0");
        }

        /// <summary>
        /// Writes every section to the file, creating its folder when needed.
        /// </summary>
        public void Save()
        {
            var sb = new StringBuilder();
            foreach (var section in _Sections)
            {
                sb.Append('[').Append(section.Key).Append("]\r\n");
                foreach (var kv in section.Value)
                    sb.Append(kv.Key).Append('=').Append(kv.Value).Append("\r\n");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_FileName)));
            File.WriteAllText(_FileName, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
