namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A group of downtime types and its loss type.
    /// </summary>
    public class DowntimeTypeGroup
    {
        public int DTTypeGroup_Id { get; set; }
        public string DTTypeGroupName { get; set; }
        public string DTTypeGroupNameLocalized { get; set; }
        public string Color { get; set; }
        public int LossType_Id { get; set; }
        public string LossTypeLocalized { get; set; }

        /// <summary>
        /// The hex color with its byte order reversed, e.g. "#112233" becomes "#332211" (BGR to
        /// RGB and back). A color that is not six hex digits (after an optional "#") is returned
        /// unchanged.
        /// </summary>
        public static string GetReversedColorString(string color)
        {
            if (color == null)
                return null;

            var prefix = color.StartsWith("#") ? "#" : "";
            var hex = color.Substring(prefix.Length);
            if (hex.Length != 6 || !int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out _))
                return color;

            return prefix + hex.Substring(4, 2) + hex.Substring(2, 2) + hex.Substring(0, 2);
        }
    }
}
