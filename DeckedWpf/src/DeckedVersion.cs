/*
 * Exposes the running assembly's version as a "Major.Minor" string, computed once when the class
 * is first used; build and revision numbers are dropped.
 */
using System.Reflection;
using System.Windows.Controls;
using System;
using Microsoft.Win32;

namespace DeckedWpf
{
    public class DeckedVersion
    {
        public static readonly string VERSION_STRING = GetVersionString();
        private static string GetVersionString()
        {
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1}", ver.Major, ver.Minor);
        }
    }
}
