using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PelriTro
{
    /// <summary>
    /// Tells which product a HID interface path belongs to, from its vid_XXXX and pid_XXXX parts,
    /// for example \\?\hid#vid_1209&amp;pid_0001#...
    /// </summary>
    public static class DevicePath
    {
        // The USB IDs of the vendor and of each of its products.
        private const int m_vendorID = 0x1209;
        private static readonly Dictionary<LBProduct, int> m_productIDs = new Dictionary<LBProduct, int>
        {
            { LBProduct.LagTester4K, 0x0001 },
            { LBProduct.FanatecPedals, 0x0002 },
        };

        /// <summary>
        /// True when the path carries the vendor's ID and that product's ID, without regard to
        /// case. AnyLeoPelrinex is any product of the vendor. A path without IDs, such as "", is no
        /// product.
        /// </summary>
        public static bool IsProduct(string path, LBProduct product)
        {
            Match vid = Regex.Match(path, "vid_([0-9a-f]{4})", RegexOptions.IgnoreCase);
            if (!vid.Success || Convert.ToInt32(vid.Groups[1].Value, 16) != m_vendorID)
            {
                return false;
            }
            if (product == LBProduct.AnyLeoPelrinex)
            {
                return true;
            }
            Match pid = Regex.Match(path, "pid_([0-9a-f]{4})", RegexOptions.IgnoreCase);
            return pid.Success && Convert.ToInt32(pid.Groups[1].Value, 16) == m_productIDs[product];
        }
    }
}
