using System.Drawing;

namespace BMDS20.Properties
{
    /// <summary>
    /// The program's pictures. The art is not part of this project: each is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap lanbedex32h
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap torbera32
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap button_smallBlue_search
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
