// Placeholder art: the control images ship as no files here, so each one is a blank bitmap of
// the size the controls draw it at.
using System.Drawing;

namespace ControlFactroy
{
    /// <summary>
    /// The images of the shared controls, as blank placeholders. Each call returns a new bitmap.
    /// </summary>
    internal class Resource
    {
        /// <summary>
        /// Each getter runs the two-argument Bitmap constructor, which yields a 32-bit ARGB image,
        /// so a 16 by 16 image like this one takes 16 × 16 × 4 = 1024 bytes of pixel data on every
        /// read; reading a property inside a loop allocates that much each time.
        /// </summary>
        internal static Bitmap Calender_new { get { return new Bitmap(16, 16); } }
        /// <summary>
        /// The hover variant is the same 16 by 16 size as its plain image, so swapping one for the
        /// other keeps the drawn area unchanged.
        /// </summary>
        internal static Bitmap Calender_new_on { get { return new Bitmap(16, 16); } }
        /// <summary>
        /// Bitmap is IDisposable and the getter keeps no reference to what it returns, so whoever
        /// reads a property holds the only reference and is the one that can dispose it.
        /// </summary>
        internal static Bitmap GridHeader_bg { get { return new Bitmap(2, 26); } }
        internal static Bitmap GridHeader_secentline1 { get { return new Bitmap(1, 26); } }
        internal static Bitmap GridHeader_secentline2 { get { return new Bitmap(1, 26); } }
        /// <summary>
        /// All five thumb pieces share a width of 16; only their heights differ (4, 1, 8, 1 and 4).
        /// </summary>
        internal static Bitmap ThumbTop { get { return new Bitmap(16, 4); } }
        internal static Bitmap ThumbSpanTop { get { return new Bitmap(16, 1); } }
        internal static Bitmap ThumbMiddle { get { return new Bitmap(16, 8); } }
        internal static Bitmap ThumbSpanBottom { get { return new Bitmap(16, 1); } }
        internal static Bitmap ThumbBottom { get { return new Bitmap(16, 4); } }
        /// <summary>
        /// Two reads of the same property give two distinct objects, so a reference comparison
        /// between them is always false; code that must recognise an image later has to keep the
        /// instance it read.
        /// </summary>
        internal static Bitmap uparrow { get { return new Bitmap(18, 15); } }
        internal static Bitmap downarrow { get { return new Bitmap(18, 15); } }
        /// <summary>
        /// Each plain and _on pair in the scrollbar group has matching sizes: 15 by 15 for the
        /// arrows, and 13 wide by 4, 8 or 4 high for the handle pieces.
        /// </summary>
        internal static Bitmap ScrollbarS_up { get { return new Bitmap(15, 15); } }
        internal static Bitmap ScrollbarS_up_on { get { return new Bitmap(15, 15); } }
        internal static Bitmap ScrollbarS_down { get { return new Bitmap(15, 15); } }
        internal static Bitmap ScrollbarS_down_on { get { return new Bitmap(15, 15); } }
        internal static Bitmap ScrollbarS_handleT { get { return new Bitmap(13, 4); } }
        internal static Bitmap ScrollbarS_handleT_on { get { return new Bitmap(13, 4); } }
        internal static Bitmap ScrollbarS_handleM { get { return new Bitmap(13, 8); } }
        internal static Bitmap ScrollbarS_handleM_on { get { return new Bitmap(13, 8); } }
        internal static Bitmap ScrollbarS_handleB { get { return new Bitmap(13, 4); } }
        internal static Bitmap ScrollbarS_handleB_on { get { return new Bitmap(13, 4); } }
        /// <summary>
        /// The plain, _down and _on variants of each arrow share one size: 7 by 11 here, and 7 by 4
        /// for the up and down group below.
        /// </summary>
        internal static Bitmap arrow_L { get { return new Bitmap(7, 11); } }
        internal static Bitmap arrow_L_down { get { return new Bitmap(7, 11); } }
        internal static Bitmap arrow_L_on { get { return new Bitmap(7, 11); } }
        internal static Bitmap arrow_R { get { return new Bitmap(7, 11); } }
        internal static Bitmap arrow_R_down { get { return new Bitmap(7, 11); } }
        internal static Bitmap arrow_R_on { get { return new Bitmap(7, 11); } }
        internal static Bitmap up { get { return new Bitmap(7, 4); } }
        internal static Bitmap up_down { get { return new Bitmap(7, 4); } }
        internal static Bitmap up_on { get { return new Bitmap(7, 4); } }
        internal static Bitmap down { get { return new Bitmap(7, 4); } }
        internal static Bitmap down_down { get { return new Bitmap(7, 4); } }
        internal static Bitmap down_on { get { return new Bitmap(7, 4); } }
        /// <summary>
        /// All four images from move to today are 26 by 23.
        /// </summary>
        internal static Bitmap move { get { return new Bitmap(26, 23); } }
        internal static Bitmap select { get { return new Bitmap(26, 23); } }
        internal static Bitmap select_on { get { return new Bitmap(26, 23); } }
        internal static Bitmap today { get { return new Bitmap(26, 23); } }
        /// <summary>
        /// Both time picker images are 40 by 24; the calendar images that follow are 16 by 16, like
        /// Calender_new.
        /// </summary>
        internal static Bitmap calendar_TimePicker { get { return new Bitmap(40, 24); } }
        internal static Bitmap calendar_TimePicker_input { get { return new Bitmap(40, 24); } }
        internal static Bitmap calendar_input_normal { get { return new Bitmap(16, 16); } }
        internal static Bitmap calendar_on { get { return new Bitmap(16, 16); } }
        internal static Bitmap calendar_down { get { return new Bitmap(16, 16); } }
        internal static Bitmap bar { get { return new Bitmap(25, 20); } }
        /// <summary>
        /// The checkbox1 set has eight states, each 13 by 13: plain, disable, down and on, each
        /// with a selected counterpart.
        /// </summary>
        internal static Bitmap checkbox1 { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_disable { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_down { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_on { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_selected { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_selected_disable { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_selected_down { get { return new Bitmap(13, 13); } }
        internal static Bitmap checkbox1_selected_on { get { return new Bitmap(13, 13); } }
        /// <summary>
        /// The checkbox3 set repeats the same eight state names at 16 by 16.
        /// </summary>
        internal static Bitmap checkbox3 { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_disable { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_down { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_on { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_selected { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_selected_disable { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_selected_down { get { return new Bitmap(16, 16); } }
        internal static Bitmap checkbox3_selected_on { get { return new Bitmap(16, 16); } }
        internal static Bitmap dropdown2 { get { return new Bitmap(9, 5); } }
        /// <summary>
        /// The three ToolBarArrowR states share one 30 by 59 size, which makes them the tallest
        /// images in this class.
        /// </summary>
        internal static Bitmap ToolBarArrowR { get { return new Bitmap(30, 59); } }
        internal static Bitmap ToolBarArrowR_down { get { return new Bitmap(30, 59); } }
        internal static Bitmap ToolBarArrowR_on { get { return new Bitmap(30, 59); } }
    }
}
