/*
 * Every plug-in icon is a blank 24x24 bitmap.
 */
using System.Drawing;

namespace SdGhClient.Properties
{
    /// <summary>
    /// The plug-in's icons: blank 24x24 placeholders.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each property access creates a new Bitmap, so no image is cached or shared between
        /// callers, and each caller owns the one it gets.
        /// </summary>
        private static Bitmap Blank() => new Bitmap(24, 24);

        internal static Bitmap sd_model_icon_24x24 => Blank();
        internal static Bitmap sd_savedstate_icon_24x24 => Blank();
        internal static Bitmap list_models => Blank();
        internal static Bitmap list_saved_states => Blank();
        internal static Bitmap saved_state_inputs => Blank();
        internal static Bitmap saved_state_outputs => Blank();
        internal static Bitmap computation => Blank();
        internal static Bitmap create_saved_state => Blank();
        internal static Bitmap model_properties => Blank();
    }
}
