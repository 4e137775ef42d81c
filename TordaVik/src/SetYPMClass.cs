/*
 * Builds an uppercase initials code from a name. ASCII letters and digits are kept and uppercased,
 * and other ASCII is dropped. Every other character is encoded to GB2312, and the letter for the
 * range its two-byte code falls in is added. A null name throws at the foreach.
 */
using System;
using System.Text;

namespace TordaVik
{
    /// <summary>
    /// 简拼码：商品名称每个汉字取拼音首字母，字母和数字原样保留（大写）。
    /// GB2312 一级汉字按拼音排序，按区位码所在区间得到首字母。
    /// </summary>
    public class SetYPMClass
    {
        /// <summary>
        /// start[i] is the lowest code for letters[i] and start[i+1] the first code past it, so 24
        /// bounds frame 23 ranges; codes outside them add nothing.
        /// </summary>
        private static readonly int[] start = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        private const string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public string GetABC(string name)
        {
            StringBuilder sb = new StringBuilder();
            Encoding gb = Encoding.GetEncoding("gb2312");
            foreach (char c in name)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c))
                        sb.Append(char.ToUpper(c));
                    continue;
                }
                byte[] b = gb.GetBytes(c.ToString());
                // A character that GB2312 encodes in fewer than two bytes gets no letter.
                if (b.Length < 2)
                    continue;
                // High byte first: bytes 177 and 161 give 177*256+161 = 45473, which lies in
                // [45253, 45761) and adds letters[1], B.
                int code = b[0] * 256 + b[1];
                for (int i = 0; i < letters.Length; i++)
                {
                    if (code >= start[i] && code < start[i + 1])
                    {
                        sb.Append(letters[i]);
                        break;
                    }
                }
            }
            return sb.ToString();
        }
    }
}
