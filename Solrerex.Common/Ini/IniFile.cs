/*
 * Reads and writes key/value pairs in an INI file through the Windows kernel32 private-profile
 * functions. The path given at construction is passed to every call. Read sizes a text buffer to
 * the requested length and returns the trimmed value.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Solrerex.Common.Ini
{
    public class IniFile
    {

        public string iniFilePath;

        public IniFile(string filePath)
        {
            iniFilePath = filePath;
        }    
        
        //KERNEL32 DLLs :
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileStringW(string section, string key, string val, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileStringW(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public void Write(string Section, string Key, string Value)
        {
            WritePrivateProfileStringW(Section, Key, Value, iniFilePath);
        }

        /// <summary>
        /// DataLength is both the buffer capacity and the size passed to the API, so longer values
        /// come back truncated.
        /// </summary>
        public string Read(string Section, string Key, int DataLength)
        {
            // Values below 1 are raised to 1 so the buffer size stays positive.
            if (DataLength < 1)
            {
                DataLength = 1;
            }
            StringBuilder sDataBuilder = new StringBuilder(DataLength);
            // With an empty default, a missing section or key gives an empty string.
            GetPrivateProfileStringW(Section, Key, "", sDataBuilder, DataLength, iniFilePath);
            return sDataBuilder.ToString().Trim();
        }
    }
}
