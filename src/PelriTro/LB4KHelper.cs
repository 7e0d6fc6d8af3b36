/*
 * Turns two device enumerations, video formats and pixel clock rates, into display labels and
 * fixed byte reports. getVideoFormats and getPixelRates walk every value of their enum and pair it
 * with the label from the matching stringForEnum overload, so each list entry carries both the
 * numeric ID and the text. The reportData methods build a new byte array on each call: one per
 * video format, one fixed bootload report, and set and get requests for custom resolution slots,
 * with multi-byte values written low byte first. No state is kept between calls, and every member
 * is static.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace PelriTro
{
    public class LB4KHelper
    {
        /// <summary>
        /// Returns one VideoFormat per enum value, in the order Enum.GetValues yields them, which
        /// is ascending by underlying value rather than declaration order. A value with no case in
        /// stringForEnum is still included, with the name "Unknown Format".
        /// </summary>
        public static VideoFormat[] getVideoFormats()
        {
            var values = Enum.GetValues(typeof(LB4KVideoFormat));
            List<VideoFormat> returnVal = new List<VideoFormat>();
            // Each boxed enum element is unboxed directly as int. This works only while the enum's
            // underlying type is int; any other underlying type throws InvalidCastException here.
            foreach (int value in values)
            {
                VideoFormat newVal = new VideoFormat();
                // enumID keeps the raw numeric value, which can be cast back to LB4KVideoFormat to
                // call stringForEnum or reportDataFor again.
                newVal.enumID = value;
                // The cast back to the enum selects the video-format overload of stringForEnum; a
                // plain int would match neither overload and would not compile.
                newVal.name = stringForEnum((LB4KVideoFormat)value);
                returnVal.Add(newVal);
            }
            return returnVal.ToArray();
        }




        /// <summary>
        /// Works the same way as getVideoFormats, but for pixel clock rates: the same ascending
        /// order and the same rule that the underlying type must be int, with unmatched values
        /// named "Unknown Rate".
        /// </summary>
        public static ClockRate[] getPixelRates()
        {
            var values = Enum.GetValues(typeof(LB4KPixelClockRate));
            List<ClockRate> returnVal = new List<ClockRate>();
            foreach (int value in values)
            {
                ClockRate newVal = new ClockRate();
                newVal.enumID = value;
                newVal.name = stringForEnum((LB4KPixelClockRate)value);
                returnVal.Add(newVal);
            }
            return returnVal.ToArray();
        }



        /// <summary>
        /// Each label starts with a running number and a colon, so k1080p60 yields "9:
        /// 1920x1080p60". That prefix is part of the returned text, so anything that shows or
        /// matches these labels sees it. Values without a case fall through to "Unknown Format"
        /// rather than throwing.
        /// </summary>
        public static String stringForEnum(LB4KVideoFormat videoFormatEnumVal)
        {
            switch (videoFormatEnumVal)
            {
                case LB4KVideoFormat.k720p50:       return "1: 1280x720p50";
                case LB4KVideoFormat.k720p60:       return "2: 1280x720p60";
                case LB4KVideoFormat.k720p100:      return "3: 1280x720p100";
                case LB4KVideoFormat.k720p120:      return "4: 1280x720p120";
                case LB4KVideoFormat.k1080p24:      return "5: 1920x1080p24";
                case LB4KVideoFormat.k1080p25:      return "6: 1920x1080p25";
                case LB4KVideoFormat.k1080p30:      return "7: 1920x1080p30";
                case LB4KVideoFormat.k1080p50:      return "8: 1920x1080p50";
                case LB4KVideoFormat.k1080p60:      return "9: 1920x1080p60";
                case LB4KVideoFormat.k1080p100:     return "10: 1920x1080p100";
                case LB4KVideoFormat.k1080p120:     return "11: 1920x1080p120";
                case LB4KVideoFormat.k2160p24:      return "12: 3840x2160p24";
                case LB4KVideoFormat.k2160p25:      return "13: 3840x2160p25";
                case LB4KVideoFormat.k2160p30:      return "14: 3840x2160p30";
                case LB4KVideoFormat.k2160p50:      return "15: 3840x2160p50";
                case LB4KVideoFormat.k2160p60:      return "16: 3840x2160p60";
                case LB4KVideoFormat.k2160x1200p60: return "17: 2160x1200p60 ";
                case LB4KVideoFormat.k2160x1200p90: return "18: 2160x1200p90";
                case LB4KVideoFormat.k1920x1080i50: return "19: Future 50i";
                case LB4KVideoFormat.k1920x1080i60: return "20: Future 60i";
                case LB4KVideoFormat.k3440x1440p50: return "21: 3440x1440p50";
                case LB4KVideoFormat.k3440x1440p60: return "22: 3440x1440p60";
                case LB4KVideoFormat.k1920x1080p240:return "23: 1080p240";
                case LB4KVideoFormat.k1024x768p60:  return "24: 1024x768p60";
                case LB4KVideoFormat.k1024x768p120: return "25: 1024x768p120";
                case LB4KVideoFormat.k1360x768p60:  return "26: 1360x768p60";
                case LB4KVideoFormat.k1280x768p60:  return "27: 1280x768p60";
                case LB4KVideoFormat.k3440x1440p120:return "28: 3440x1440p120";
                case LB4KVideoFormat.k1920x1080p180:return "29: 1920x1080p180";
                case LB4KVideoFormat.k1920x1080p144:return "30: 1920x1080p144";
                case LB4KVideoFormat.k2560x1600p60:return  "31: 2560x1600p60";
                case LB4KVideoFormat.k1920x1200p60:return   "32: 1920x1200p60";
                case LB4KVideoFormat.k1920x1200p120:return  "33: 1920x1200p120";
                case LB4KVideoFormat.k2048x1536p60:return   "34: 2048x1536p60";
                case LB4KVideoFormat.k2560x1600p120:return  "35: 2560x1600p120";
                case LB4KVideoFormat.k2560x1440p60: return  "36: 2560x1440p60";
                case LB4KVideoFormat.k2560x1440p165: return  "37: 2560x1440p165";
                case LB4KVideoFormat.k2560x1440p180: return  "38: 2560x1440p180";
                case LB4KVideoFormat.k2560x1440p200: return  "39: 2560x1440p200";
                case LB4KVideoFormat.k1920x1080p280: return  "40: 1920x1080p280";
                case LB4KVideoFormat.k1920x1080p350: return  "41: 1920x1080p350";
                case LB4KVideoFormat.k2560x1440p75: return  "42: 2560x1440p75";
                case LB4KVideoFormat.k2560x1440p120: return  "43: 2560x1440p120";
                case LB4KVideoFormat.k2560x1440p150: return  "44: 2560x1440p150";
                case LB4KVideoFormat.k1280x1024p60: return  "45: 1280x1024p60";
                case LB4KVideoFormat.k1280x1024p120: return  "46: 1280x1024p120";
                case LB4KVideoFormat.k1280x1024p180: return  "47: 1280x1024p180";
                case LB4KVideoFormat.k1280x1024p240: return  "48: 1280x1024p240";
                case LB4KVideoFormat.k1280x2880p120: return  "49: 1280x2880p120";
                case LB4KVideoFormat.k1280x2880p120d2: return  "50: 1280x2880p120";

                // The five custom slots are numbered from 130 to 134 in their labels, separate
                // from the 1 to 50 used by the fixed formats.
                case LB4KVideoFormat.kCustom1:             return "130: Custom 1";
                case LB4KVideoFormat.kCustom2:             return "131: Custom 2";
                case LB4KVideoFormat.kCustom3:             return "132: Custom 3";
                case LB4KVideoFormat.kCustom4:             return "133: Custom 4";
                case LB4KVideoFormat.kCustom5:             return "134: Custom 5";
                default: return "Unknown Format";
            }
        }



        /// <summary>
        /// This overload is chosen over the video-format one by the argument's type. It returns the
        /// clock frequency as text, or "Unknown Rate" for a value with no case.
        /// </summary>
        public static String stringForEnum(LB4KPixelClockRate pixelRate) {
            switch (pixelRate)
            {
                case LB4KPixelClockRate.p7_4MHz:         return "7.4MHz";
                case LB4KPixelClockRate.p74_25MHz:       return "74.25Mhz";
                case LB4KPixelClockRate.p148_5MHz:       return "148.5MHz";
                case LB4KPixelClockRate.p297MHz:         return "297MHz";
                case LB4KPixelClockRate.p237MHz:         return "237MHz";
                case LB4KPixelClockRate.p594MHz:         return "594MHz";

                case LB4KPixelClockRate.p9_3MHz:         return "9.3MHz";
                case LB4KPixelClockRate.p14_8MHz:      return "14.8Mhz";
                case LB4KPixelClockRate.p18_6MHz:      return "18.6Mhz";
                case LB4KPixelClockRate.p22_3MHz:      return "22.3MHz";
                case LB4KPixelClockRate.p27_8MHz:      return "27.8MHz";
                case LB4KPixelClockRate.p29_7MHz:      return "29.7MHz";
                case LB4KPixelClockRate.p37_1MHz:      return "37.1MHz";
                case LB4KPixelClockRate.p44_5MHz:      return "44.5MHz";
                case LB4KPixelClockRate.p46_4MHz:      return "46.4MHz";
                case LB4KPixelClockRate.p55_7MHz:      return "55.7MHz";
                case LB4KPixelClockRate.p59_4MHz:      return "59.4MHz";
                case LB4KPixelClockRate.p74_2MHz:      return "74.2MHz";
                case LB4KPixelClockRate.p89_1MHz:      return "89.1MHz";
                case LB4KPixelClockRate.p92_8MHz:      return "92.8MHz";
                case LB4KPixelClockRate.p111_4MHz:      return "111.4MHz";
                case LB4KPixelClockRate.p118_8MHz:      return "118.8MHz";
                case LB4KPixelClockRate.p178_2MHz:      return "178.2MHz";
                case LB4KPixelClockRate.p185_6MHz:      return "185.6MHz";
                case LB4KPixelClockRate.p222_8MHz:      return "222.8MHz";
                case LB4KPixelClockRate.p237_6MHz:      return "237.6MHz";
                case LB4KPixelClockRate.p356_4MHz:      return "356.4MHz";
                case LB4KPixelClockRate.p371_2MHz:      return "371.2MHz";
                case LB4KPixelClockRate.p445_5MHz:      return "445.5MHz";
                case LB4KPixelClockRate.p475_2MHz:      return "475.2MHz";
                case LB4KPixelClockRate.p594_0MHz:      return "594.0MHz";
                case LB4KPixelClockRate.p742_5MHz:      return "742.5MHz";
                default: return "Unknown Rate";
            }
        }

        /// <summary>
        /// Each known format yields a new five-byte array. The first three bytes are the same for
        /// all formats, the fourth byte differs per format, and the fifth is zero. For the fixed
        /// formats the fourth byte is one less than the label number from stringForEnum: k1080p60
        /// is labelled 9 and sends 8. The five custom slots send 241 to 245. An unlisted value
        /// returns an empty array instead of throwing, so a zero length is the only sign that the
        /// format was not recognised.
        /// </summary>
        public static byte[] reportDataFor(LB4KVideoFormat videoFormatEnumVal)
        {
            switch (videoFormatEnumVal)
            {
                case LB4KVideoFormat.k720p50:       return new byte[] {0x00, 0x02, 0x01, 0,  0};
                case LB4KVideoFormat.k720p60:       return new byte[] {0x00, 0x02, 0x01, 1,  0};
                case LB4KVideoFormat.k720p100:      return new byte[] {0x00, 0x02, 0x01, 2,  0};
                case LB4KVideoFormat.k720p120:      return new byte[] {0x00, 0x02, 0x01, 3,  0};
                case LB4KVideoFormat.k1080p24:      return new byte[] {0x00, 0x02, 0x01, 4,  0};
                case LB4KVideoFormat.k1080p25:      return new byte[] {0x00, 0x02, 0x01, 5,  0};
                case LB4KVideoFormat.k1080p30:      return new byte[] {0x00, 0x02, 0x01, 6,  0};
                case LB4KVideoFormat.k1080p50:      return new byte[] {0x00, 0x02, 0x01, 7,  0};
                case LB4KVideoFormat.k1080p60:      return new byte[] {0x00, 0x02, 0x01, 8,  0};
                case LB4KVideoFormat.k1080p100:     return new byte[] {0x00, 0x02, 0x01, 9,  0};
                case LB4KVideoFormat.k1080p120:     return new byte[] {0x00, 0x02, 0x01, 10, 0};
                case LB4KVideoFormat.k2160p24:      return new byte[] {0x00, 0x02, 0x01, 11, 0};
                case LB4KVideoFormat.k2160p25:      return new byte[] {0x00, 0x02, 0x01, 12, 0};
                case LB4KVideoFormat.k2160p30:      return new byte[] {0x00, 0x02, 0x01, 13, 0};
                case LB4KVideoFormat.k2160p50:      return new byte[] {0x00, 0x02, 0x01, 14, 0};
                case LB4KVideoFormat.k2160p60:      return new byte[] {0x00, 0x02, 0x01, 15, 0};
                case LB4KVideoFormat.k2160x1200p60: return new byte[] {0x00, 0x02, 0x01, 16, 0};
                case LB4KVideoFormat.k2160x1200p90: return new byte[] {0x00, 0x02, 0x01, 17, 0};
                case LB4KVideoFormat.k1920x1080i50: return new byte[] {0x00, 0x02, 0x01, 18, 0};
                case LB4KVideoFormat.k1920x1080i60: return new byte[] {0x00, 0x02, 0x01, 19, 0};
                case LB4KVideoFormat.k3440x1440p50: return new byte[] {0x00, 0x02, 0x01, 20, 0};
                case LB4KVideoFormat.k3440x1440p60: return new byte[] {0x00, 0x02, 0x01, 21, 0};
                case LB4KVideoFormat.k1920x1080p240:return new byte[] {0x00, 0x02, 0x01, 22, 0};
                case LB4KVideoFormat.k1024x768p60:  return new byte[] {0x00, 0x02, 0x01, 23, 0};
                case LB4KVideoFormat.k1024x768p120: return new byte[] {0x00, 0x02, 0x01, 24, 0};
                case LB4KVideoFormat.k1360x768p60:  return new byte[] {0x00, 0x02, 0x01, 25, 0};
                case LB4KVideoFormat.k1280x768p60:  return new byte[] {0x00, 0x02, 0x01, 26, 0};
                case LB4KVideoFormat.k3440x1440p120:return new byte[] {0x00, 0x02, 0x01, 27, 0};
                case LB4KVideoFormat.k1920x1080p180:return new byte[] {0x00, 0x02, 0x01, 28, 0};
                case LB4KVideoFormat.k1920x1080p144:return new byte[] {0x00, 0x02, 0x01, 29, 0};
                case LB4KVideoFormat.k2560x1600p60:return  new byte[] {0x00, 0x02, 0x01, 30, 0};
                case LB4KVideoFormat.k1920x1200p60:return   new byte[] {0x00, 0x02, 0x01, 31, 0};
                case LB4KVideoFormat.k1920x1200p120:return  new byte[] {0x00, 0x02, 0x01, 32, 0};
                case LB4KVideoFormat.k2048x1536p60:return   new byte[] {0x00, 0x02, 0x01, 33, 0};
                case LB4KVideoFormat.k2560x1600p120:return  new byte[] {0x00, 0x02, 0x01, 34, 0};
                case LB4KVideoFormat.k2560x1440p60: return  new byte[] {0x00, 0x02, 0x01, 35, 0};
                case LB4KVideoFormat.k2560x1440p165: return  new byte[] {0x00, 0x02, 0x01, 36, 0};
                case LB4KVideoFormat.k2560x1440p180: return  new byte[] {0x00, 0x02, 0x01, 37, 0};
                case LB4KVideoFormat.k2560x1440p200: return  new byte[] {0x00, 0x02, 0x01, 38, 0};
                case LB4KVideoFormat.k1920x1080p280: return  new byte[] {0x00, 0x02, 0x01, 39, 0};
                case LB4KVideoFormat.k1920x1080p350: return  new byte[] {0x00, 0x02, 0x01, 40, 0};
                case LB4KVideoFormat.k2560x1440p75: return  new byte[] {0x00, 0x02, 0x01, 41, 0};
                case LB4KVideoFormat.k2560x1440p120: return  new byte[] {0x00, 0x02, 0x01, 42, 0};
                case LB4KVideoFormat.k2560x1440p150: return  new byte[] {0x00, 0x02, 0x01, 43, 0};
                case LB4KVideoFormat.k1280x1024p60: return  new byte[] {0x00, 0x02, 0x01, 44, 0};
                case LB4KVideoFormat.k1280x1024p120: return  new byte[] {0x00, 0x02, 0x01, 45, 0};
                case LB4KVideoFormat.k1280x1024p180: return  new byte[] {0x00, 0x02, 0x01, 46, 0};
                case LB4KVideoFormat.k1280x1024p240: return  new byte[] {0x00, 0x02, 0x01, 47, 0};
                case LB4KVideoFormat.k1280x2880p120: return  new byte[] {0x00, 0x02, 0x01, 48, 0};
                case LB4KVideoFormat.k1280x2880p120d2: return  new byte[] {0x00, 0x02, 0x01, 49, 0};

                case LB4KVideoFormat.kCustom1: return       new byte[] {0x00, 0x02, 0x01, 241, 0};
                case LB4KVideoFormat.kCustom2: return       new byte[] {0x00, 0x02, 0x01, 242, 0};
                case LB4KVideoFormat.kCustom3: return       new byte[] {0x00, 0x02, 0x01, 243, 0};
                case LB4KVideoFormat.kCustom4: return       new byte[] {0x00, 0x02, 0x01, 244, 0};
                case LB4KVideoFormat.kCustom5: return       new byte[] {0x00, 0x02, 0x01, 245, 0};
                default: return new byte[0];
            }
        }


        /// <summary>
        /// Takes no input and returns the same five bytes every time. A new array is built on each
        /// call, so a caller may change the result without affecting later calls.
        /// </summary>
        public static Byte[] reportDataForBootloading4KLagTester()
        {
            return new byte[] {0x00, 0xfa, 0xde, 0x00, 0xce};
        }

        /// <summary>
        /// Builds a 45-byte report: a five-byte header that holds the slot number, followed by
        /// exactly twenty 16-bit parameters of two bytes each. parameters must hold at least twenty
        /// entries, or indexing throws IndexOutOfRangeException. A null array throws
        /// NullReferenceException, and entries past the twentieth are ignored.
        /// </summary>
        public static byte[] reportDataForSetCustomResolution(UInt16[] parameters, ushort slotNumber)
        {
            // Slot 3 gives the header bytes 0x00, 0x05, 0x01, 0x03, 0x00. Slot 258 (0x0102) puts
            // 0x02 and then 0x01 in the last two bytes, low byte first.
            byte[] returnVal = new byte[] {0x00, 0x05, 0x01, (byte)(slotNumber & 0xFF), (byte)((slotNumber >> 8) & 0xFF)}; //Start the return val
            
            List<byte> returnList = new List<byte>();
            returnList.AddRange(returnVal);
            for (int i = 0; i < 20; i++) //append the param values
            {
                // Each parameter is split low byte first, so 1920 (0x0780) becomes 0x80 then 0x07.
                // Parameter i lands at bytes 5+2i and 6+2i of the result, so the parameters must
                // stay in index order.
                returnList.AddRange(new byte[] {(byte)(parameters[i] & 0xFF), (byte)((parameters[i] >> 8) & 0xFF)});
            }
                
            // The returned array is sized to exactly the five header bytes plus the forty
            // parameter bytes.
            return returnList.ToArray();
        }


        /// <summary>
        /// Builds the five-byte request for reading a slot back. It has the same layout as the set
        /// command's header, but with 0x06 as the second byte and no parameter bytes after it.
        /// </summary>
        public static byte[] reportDataForGetCustomResolution(ushort slotNumber)
        {

            // Bytes 3 and 4 carry the slot number, little-endian, as in the set command.
            return new byte[] {0x00, 0x06, 0x01, (byte)(slotNumber & 0xFF), (byte)((slotNumber >> 8) & 0xFF)};
        }
        

    }

    
}
