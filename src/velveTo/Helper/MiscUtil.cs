/*
 * Independent static helpers: byte-bounded string truncation, an HTML page built from a feed item
 * node, sound playback from the startup folder, restarting a background thread, a white-pixel
 * blank check, and a date parser with a zone-suffix fallback. The methods share no state.
 * startThread and abortThread work as a pair, and startThread stops the previous thread held in
 * the caller's variable before replacing it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml;
using System.Diagnostics;
using System.Drawing;

namespace velveTo.Helper
{
    public class MiscUtil
    {
        /// <summary>
        /// Truncates content so its GB2312 byte length fits within length minus the two bytes
        /// reserved for the ".." marker. For example, length 6 and "abcdef" keep a, b, c and d (4
        /// bytes), stop at e, and give "abcd..". A double-byte character counts 2. Content already
        /// within length - 2 bytes comes back unchanged with no marker, and empty content gives "".
        /// With length 2 or less, any non-empty content returns just "..". Null content throws when
        /// the loop starts.
        /// </summary>
        static public string getLeftSubString(string content, int length)
        {
            Encoding encoding = Encoding.GetEncoding("gb2312");

            StringBuilder sb = new StringBuilder();
            int actuallength = 0;
            foreach (char c in content)
            {
                // Each character is measured on its own, so the running total is the exact encoded
                // size of the kept prefix.
                int byteofc = encoding.GetByteCount(new char[] { c });
                if (actuallength + byteofc > length - 2)
                {
                    sb.Append("..");
                    break;
                }
                else
                {
                    sb.Append(c);
                    actuallength += byteofc;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns null for a null node; otherwise it renders one standalone HTML page from the
        /// item's link, title, author, pubDate and description children.
        /// </summary>
        static public string generateHtmlBodyByChannelItem(XmlNode rssItemNode)
        {
            if (rssItemNode == null)
                return null;
            // Text values pass through HtmlEncode, so markup inside a description shows as literal
            // text instead of rendering. pubDate is inserted as the formatted result of
            // getNodeValueAsDateTime, and the three labels are lookups through
            // LanguageUtil.translate keyed by the built-in strings. The link is encoded for both
            // the title anchor and the read-more anchor.
            return @"<html>
                    <head>
                        <meta http-equiv='Content-Type' content='text/html; charset=UTF-8 '>
                        <title></title>
                        <style type='text/css'>
                            body, td, th
                            {
                                background-color: #0;
                            }
                            html
                            {
                                border: 0px solid gray;
                            }
                            body
                            {
                                background-color: #FFFFFF;
                                margin-top: 0px;
                                margin-left: 0px;
                                margin-right: 0px;
                                margin-bottom: 0px;
                            }
                            a:hover
                            {
                                color: #AF0000;
                                text-decoration: underline;
                            }
                            a:link
                            {
                                color: #000000;
                            }
                            .black_12
                            {
                                font-family: Verdana, Arial, Helvetica, sans-serif;
                                font-size: 12px;
                                color: #000000;
                                text-decoration: none;
                                line-height: 20px;
                            }
                            .black_14
                            {
                                font-size: 14px;
                                line-height: 25px;
                                color: #000000;
                                font-family: Verdana, Arial, Helvetica, sans-serif;
                                text-decoration: none;
                            }
                            .black_18
                            {
                                font-family: '宋体';
                                font-size: 18px;
                                font-weight: bold;
                                color: #4f5394;
                                text-decoration: none;
                            }
                            .b9_12
                            {
                                font-family: Verdana, Arial, Helvetica, sans-serif;
                                font-size: 12px;
                                font-weight: normal;
                                color: #999999;
                                text-decoration: none;
                            }
                            .channel
                            {
                                margin-top: 4px;
                            }
                             ;
                            .newsitemfooter
                            {
                                text-align: right;
                                margin-top: 14px;
                                padding-top: 4px;
                            }
                        </style>
                    </head>
                    <body>
                        <table width='95%' border='0' align='center' cellpadding='2' cellspacing='0'>
                            <tbody>
                                <tr>
                                    <td height='5'>
                                    </td>
                                </tr>
                                <tr>
                                    <td height='25' class='black_14'>
                                        <strong><a class='black_14' href='" + System.Net.WebUtility.HtmlEncode(XmlUtil.getNodeValue(rssItemNode, "link")) + @"'>" + System.Net.WebUtility.HtmlEncode(XmlUtil.getNodeValue(rssItemNode, "title")) + @"</a></strong>
                                    </td>
                                </tr>
                                <tr>
                                    <td class='black_12'>" + LanguageUtil.translate("作者") + ": <span class='b9_12'>" + System.Net.WebUtility.HtmlEncode(XmlUtil.getNodeValue(rssItemNode, "author")) + @"</span>
                                    </td>
                                </tr>
                                <tr>
                                    <td class='black_12'>" + LanguageUtil.translate("时间") + ": <span class='b9_12'>[ " + XmlUtil.getNodeValueAsDateTime(rssItemNode, "pubDate") + @" ]</span>
                                    </td>
                                </tr>
                                <tr>
                                    <td height='1' bgcolor='#999999' class='black_14'>
                                    </td>
                                </tr>
                                <tr>
                                    <td class='black_14'>
                                        <span class='black_12'>" + System.Net.WebUtility.HtmlEncode(XmlUtil.getNodeValue(rssItemNode, "description")) + @"</span>
                                    </td>
                                </tr>
                                <tr>
                                    <td height='10'>
                                    </td>
                                </tr>
                                <tr>
                                    <td height='25' class='black_12'>
                                        <a href='" + System.Net.WebUtility.HtmlEncode(XmlUtil.getNodeValue(rssItemNode, "link")) + @"'><font color='#0000FF'>" + LanguageUtil.translate("阅读全文") + @"</font></a>
                                    </td>
                                </tr>
                                <tr>
                                    <td class='newsitemfooter'>
                                    </td>
                                </tr>
                            </tbody>
                        </table>
                    </body>
                </html>";
        }

        /// <summary>
        /// Plays a file from the sound folder beside the executable; a missing file is silently
        /// skipped. SoundPlayer.Play returns without waiting for playback to finish.
        /// </summary>
        static public void playSound(string filename)
        {
            FileInfo fi = new FileInfo(Application.StartupPath + "/sound/" + filename);
            if (fi.Exists)
            {
                System.Media.SoundPlayer player = new System.Media.SoundPlayer(fi.FullName);
                player.Play();
            }
        }

        /// <summary>
        /// Parameterless work method handed to startThread as the new thread's body.
        /// </summary>
        public delegate void ThreadDelegate();
        /// <summary>
        /// Stops any thread still held in thd_sub, then stores a fresh background thread in the
        /// same variable and starts it. The parameter is ref so the caller's field ends up holding
        /// the new thread. Background threads do not keep the process alive at exit.
        /// </summary>
        static public void startThread(ref Thread thd_sub, ThreadDelegate thread)
        {
            abortThread(thd_sub);
            thd_sub = new Thread(new ThreadStart(thread));
            thd_sub.IsBackground = true;
            thd_sub.Start();
        }

        static public void abortThread(Thread thd_sub)
        {
            // Only a live thread is handed to Program.mutexCallRemote.abort; null or finished
            // threads are ignored.
            if (thd_sub != null && thd_sub.IsAlive)
            {
                Program.mutexCallRemote.abort(thd_sub);
            }
            // Clears only the local parameter; the caller's variable keeps its reference, which
            // startThread then overwrites.
            thd_sub = null;
        }

        #region 判断页面是否空白
        /// <summary>
        /// Treats the image as blank only if all 8100 pixels with x and y in 10..99 are pure white,
        /// ignoring alpha, and returns false at the first other colour. The bitmap must be at least
        /// 100 pixels in each dimension, or GetPixel throws.
        /// </summary>
        public static Boolean IsImageBlank(Bitmap bitmap)
        {
            for (int i = 10; i < 100; i++)
            {
                for (int j = 10; j < 100; j++)
                {
                    Color color = bitmap.GetPixel(i, j);
                    if (color.R != 255 || color.G != 255 || color.B != 255)
                        return false;
                }
            }
            return true;
        }
        #endregion

        public static DateTime ConvertStringToDateTime(string date)
        {
            DateTime result;

            // Found before parsing because the fallback needs it. A string with no space gives -1,
            // so if the first parse fails, Substring(0, -1) throws.
            int pos = date.LastIndexOf(" ");
            try
            {
                // A failure here is only traced; a failure in the fallback parse below propagates
                // to the caller.
                result = Convert.ToDateTime(date);
                return result;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            result = Convert.ToDateTime(date.Substring(0, pos));
            // Digits are read at fixed positions: hours from the two characters after the sign,
            // minutes from the next two. A suffix shorter than five characters makes Substring
            // throw, and non-digits make ToInt32 throw.
            if (date[pos + 1] == '+')
            {
                int hours = Convert.ToInt32(date.Substring(pos + 2, 2));
                result = result.AddHours(-hours);
                int mins = Convert.ToInt32(date.Substring(pos + 2 + 2, 2));
                result = result.AddMinutes(-mins);
            }
            else if (date[pos + 1] == '-')
            {
                int hours = Convert.ToInt32(date.Substring(pos + 2, 2));
                result = result.AddHours(hours);
                int mins = Convert.ToInt32(date.Substring(pos + 2 + 2, 2));
                result = result.AddMinutes(mins);
            }
            else if (date.Substring(pos + 1) == "A")
            {
                result = result.AddHours(1);
            }
            else if (date.Substring(pos + 1) == "B")
            {
                result = result.AddHours(2);
            }
            else if (date.Substring(pos + 1) == "C")
            {
                result = result.AddHours(3);
            }
            else if (date.Substring(pos + 1) == "D")
            {
                result = result.AddHours(4);
            }
            else if (date.Substring(pos + 1) == "E")
            {
                result = result.AddHours(5);
            }
            else if (date.Substring(pos + 1) == "F")
            {
                result = result.AddHours(6);
            }
            else if (date.Substring(pos + 1) == "G")
            {
                result = result.AddHours(7);
            }
            else if (date.Substring(pos + 1) == "H")
            {
                result = result.AddHours(8);
            }
            else if (date.Substring(pos + 1) == "I")
            {
                result = result.AddHours(9);
            }
            else if (date.Substring(pos + 1) == "K")
            {
                result = result.AddHours(10);
            }
            else if (date.Substring(pos + 1) == "L")
            {
                result = result.AddHours(11);
            }
            else if (date.Substring(pos + 1) == "M")
            {
                result = result.AddHours(12);
            }
            else if (date.Substring(pos + 1) == "N")
            {
                result = result.AddHours(-1);
            }
            else if (date.Substring(pos + 1) == "O")
            {
                result = result.AddHours(-2);
            }
            else if (date.Substring(pos + 1) == "P")
            {
                result = result.AddHours(-3);
            }
            else if (date.Substring(pos + 1) == "Q")
            {
                result = result.AddHours(-4);
            }
            else if (date.Substring(pos + 1) == "R")
            {
                result = result.AddHours(-5);
            }
            else if (date.Substring(pos + 1) == "S")
            {
                result = result.AddHours(-6);
            }
            else if (date.Substring(pos + 1) == "T")
            {
                result = result.AddHours(-7);
            }
            else if (date.Substring(pos + 1) == "U")
            {
                result = result.AddHours(-8);
            }
            else if (date.Substring(pos + 1) == "V")
            {
                result = result.AddHours(-9);
            }
            else if (date.Substring(pos + 1) == "W")
            {
                result = result.AddHours(-10);
            }
            else if (date.Substring(pos + 1) == "X")
            {
                result = result.AddHours(-11);
            }
            else if (date.Substring(pos + 1) == "Y")
            {
                result = result.AddHours(-12);
            }
            else if (date.Substring(pos + 1) == "EST")
            {
                result = result.AddHours(5);
            }
            else if (date.Substring(pos + 1) == "EDT")
            {
                result = result.AddHours(4);
            }
            else if (date.Substring(pos + 1) == "CST")
            {
                result = result.AddHours(6);
            }
            else if (date.Substring(pos + 1) == "CDT")
            {
                result = result.AddHours(5);
            }
            else if (date.Substring(pos + 1) == "MST")
            {
                result = result.AddHours(7);
            }
            else if (date.Substring(pos + 1) == "MDT")
            {
                result = result.AddHours(6);
            }
            else if (date.Substring(pos + 1) == "PST")
            {
                result = result.AddHours(8);
            }
            else if (date.Substring(pos + 1) == "PDT")
            {
                result = result.AddHours(7);
            }
            return result;
        }
    }
}
