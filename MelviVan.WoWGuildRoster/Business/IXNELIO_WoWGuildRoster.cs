/*
 * Reports the tool's version as fixed numbers and finds an installed GDI+ image encoder by its
 * MIME type.
 */
using System;
using System.Drawing.Imaging;

namespace MelviVan.WoWGuildRoster.Business
{
    /// <summary>
    /// Entry Point for the entire WoWGuildRoster Tool
    /// </summary>
    public class IXNELIO_WoWGuildRoster
    {
        #region Version Constants
        public static int Version_Major { get { return 1; } }
        public static int Version_Minor { get { return 0; } }
        public static int Version_Build { get { return 0; } }
        #endregion

        #region Image Utility Functions
        /// <summary>
        /// Compares each encoder's MimeType by exact, case-sensitive equality and returns the first
        /// match, or null when none matches, so "image/JPEG" finds nothing.
        /// </summary>
        public static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }
        #endregion
    }
}
