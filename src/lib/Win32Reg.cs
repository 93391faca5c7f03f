/*
 * Static helpers that read named values from an open registry key with fallbacks, and write a
 * value into a subkey that is created if absent. The typed readers go through ReadString, so a
 * null key, an empty name, a missing value or an empty value all yield the caller's default.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TelvaTo.lib
{
    class Win32Reg
    {
        public static string ReadString(RegistryKey rk, string subkey, string defaultVal = "")
        {
            string rVal = defaultVal;

            if ((rk == null) || String.IsNullOrEmpty(subkey))
            {
                return defaultVal;
            }

            // The subkey argument is used as a value name on rk itself, not as a path to a child
            // key.
            rVal = Read(rk, subkey);

            if (string.IsNullOrEmpty(rVal))
            {
                return defaultVal;
            }

            return rVal;
        }

        public static bool ReadBool(RegistryKey rk, string subkey, bool defaultVal = false)
        {
            string bTemp = ReadString(rk, subkey);
            if (string.IsNullOrEmpty(bTemp))
            {
                return defaultVal;
            }
            // Convert.ToBoolean accepts "True" or "False" in any case; other text throws
            // FormatException.
            return Convert.ToBoolean(bTemp);
        }
        
        public static int ReadInt(RegistryKey rk, string subkey, int defaultVal = 0)
        {
            string iTemp = ReadString(rk, subkey);
            if (string.IsNullOrEmpty(iTemp))
            {
                return defaultVal;
            }
            // Non-numeric or out-of-range text throws rather than falling back to the default.
            return Convert.ToInt32(iTemp);
        }

        private static string Read(RegistryKey rk, string key)
        {
            return (string)rk.GetValue(key, string.Empty);
        }

        public static bool Write(RegistryKey rk, string subkey, string keyName, object val)
        {
            bool rVal = false;

            if ((rk == null) || String.IsNullOrEmpty(subkey) )
            {
                return rVal;
            }

            try
            {
                // CreateSubKey opens the subkey if it exists, otherwise creates it, with write
                // access.
                RegistryKey writeEntity = rk.CreateSubKey(subkey);
                if (writeEntity != null)
                {
                    writeEntity.SetValue(keyName, val);
                    writeEntity.Close();
                    rVal = true;
                }
            }
            catch (Exception)
            {
                // Any registry error, such as missing permission, is reported as false instead of
                // thrown.
                rVal = false;
            }

            return rVal;
        }
    }
}
