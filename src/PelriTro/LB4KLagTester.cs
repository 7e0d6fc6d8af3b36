using System.Windows.Forms;

namespace PelriTro
{
    /// <summary>
    /// Members before kCustom1 take implicit values by position from 0, so inserting or reordering
    /// one shifts the number of every later format.
    /// </summary>
    public enum LB4KVideoFormat
    {
        k720p50,
        k720p60,
        k720p100,
        k720p120,
        k1080p24,
        k1080p25,
        k1080p30,
        k1080p50,
        k1080p60,
        k1080p100,
        k1080p120,
        k2160p24,
        k2160p25,
        k2160p30,
        k2160p50,
        k2160p60,
        k2160x1200p60,
        k2160x1200p90,
        k1920x1080i50,
        k1920x1080i60,
        k3440x1440p50,
        k3440x1440p60,
        k1920x1080p240,
        k1024x768p60,
        k1024x768p120,
        k1360x768p60,
        k1280x768p60,
        k3440x1440p120,
        k1920x1080p180,
        k1920x1080p144,
        k2560x1600p60,
        k1920x1200p60,
        k1920x1200p120,
        k2048x1536p60,
        k2560x1600p120,
        k2560x1440p60,
        k2560x1440p165,
        k2560x1440p180,
        k2560x1440p200,
        k1920x1080p280,
        k1920x1080p350,
        k2560x1440p75,
        k2560x1440p120,
        k2560x1440p150,
        k1280x1024p60,
        k1280x1024p120,
        k1280x1024p180,
        k1280x1024p240,
        k1280x2880p120,
        k1280x2880p120d2,
        /// <summary>
        /// kCustom1 is pinned at 241, so kCustom2 through kCustom5 take 242 to 245 regardless of
        /// the members above.
        /// </summary>
        kCustom1 = 241,
        kCustom2,
        kCustom3,
        kCustom4,
        kCustom5,
    };

    /// <summary>
    /// Values are positional from 0 and not sorted by frequency (p178_2MHz precedes p148_5MHz), so
    /// new rates must be appended.
    /// </summary>
    public enum LB4KPixelClockRate
    {
        p7_4MHz,
        p9_3MHz,
        p14_8MHz,
        p18_6MHz,
        p22_3MHz,
        p27_8MHz,
        p29_7MHz,
        p37_1MHz,
        p44_5MHz,
        p46_4MHz,
        p55_7MHz,
        p59_4MHz,
        p74_2MHz,
        p74_25MHz,
        p89_1MHz,
        p92_8MHz,
        p111_4MHz,
        p118_8MHz,
        p178_2MHz,
        p148_5MHz,
        p185_6MHz,
        p222_8MHz,
        p237MHz,
        p237_6MHz,
        p297MHz,
        p356_4MHz,
        p371_2MHz,
        p445_5MHz,
        p475_2MHz,
        /// <summary>
        /// p594_0MHz and p594MHz are distinct members with different values, 29 and 30.
        /// </summary>
        p594_0MHz,
        p594MHz,
        p742_5MHz,
    };

    /// <summary>
    /// One entry of the video format list: the LB4KVideoFormat value and its label.
    /// </summary>
    public class VideoFormat
    {
        public int enumID;
        public string name;

        // The combo boxes show the label.
        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// One entry of the pixel clock list: the LB4KPixelClockRate value and its label.
    /// </summary>
    public class ClockRate
    {
        public int enumID;
        public string name;

        public override string ToString()
        {
            return name;
        }
    }
}
