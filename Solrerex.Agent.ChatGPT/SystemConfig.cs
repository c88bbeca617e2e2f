/*
 * Static settings read from System.ini in the folder assigned to FileFolder.
 */
using System;
using Solrerex.Common.Ini;

namespace ChatSample
{
    sealed class SystemConfig
    {        
        private static IniFile iniFile;
        private static int mOpenCount;
        private static string _ServerTokenKey;

        internal static string FileFolder
        {
            set
            {
                // Assigning a folder reopens the file and rereads the key right away; until this
                // runs, ServerTokenKey is null.
                iniFile = new IniFile(System.IO.Path.Combine(value, "System.ini"));
                ReadServerTokenKeyConfig();
            }
        }
        public static string ServerTokenKey
        {
            get
            {
                return _ServerTokenKey;
            }
        }
        private static void ReadServerTokenKeyConfig()
        {
            // Reads ServerTokenKey from the Default section, with surrounding whitespace trimmed.
            _ServerTokenKey = iniFile.Read("Default", "ServerTokenKey", 100).Trim();
        }

    }
}
