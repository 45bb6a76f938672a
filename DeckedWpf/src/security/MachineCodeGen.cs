using System;
using System.Text;
using com.ixmedor;

namespace DeckedWpf.security {
    /// <summary>
    /// The id of this machine and user that keys are tied to: four groups of four hex digits.
    /// </summary>
    public static class MachineCodeGen {
        public static string getMachineCode() {
            byte[] id = Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName + "|" + Environment.ProcessorCount);
            string hex = dbcrosswin.md5(id, id.Length).ToUpperInvariant();
            return string.Join("-", hex.Substring(0, 4), hex.Substring(4, 4), hex.Substring(8, 4), hex.Substring(12, 4));
        }
    }
}
