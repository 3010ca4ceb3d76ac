using System;

namespace PayrollLib
{
    public class Utility
    {
        /// <summary>
        /// Returns 0 for anything that cannot be converted after the commas and spaces are removed.
        /// Under a culture that uses "." as the decimal mark, "1,234.5" becomes "1234.5" and then
        /// 1234.5.
        /// </summary>
        public double ToDouble(object val)
        {
            Double amt = 0;

            try
            {
                amt = Convert.ToDouble(Uncomma(val));
            }
            catch
            {
                return 0;
            }

            return amt;
        }

        public string Uncomma(object so)
        {
            string orig = Convert.ToString(so);
            char[] chars = orig.ToCharArray();
            orig = string.Empty;

            int x = 0;

            while (x < chars.Length)
            {
                // Both commas and spaces are dropped, so "1 234" also becomes "1234".
                if (chars[x] == ',' || chars[x] == ' ') { }
                else
                    orig += chars[x];
                x++;
            }
            return orig;
        }

        public string Comma(object so)
        {
            string val = Convert.ToString(so);
            if (val == "")
                return "";

            String cVal = string.Empty;
            val = val.Trim();

            // Only the part before the first "." is grouped, and the fraction is appended again at
            // the end.
            string[] ds = val.Split(".".ToCharArray());
            val = ds[0];
            // a is the number of leading digits before the first full group of three, and b is the
            // number of full groups.
            int a = val.Length % 3;
            int b = val.Length / 3;
            if (b != 0)
            {
                for (int x = 0; x < b; x++)
                {
                    // Each insert adds two characters, so the next split point is five characters
                    // further on. For example, "1234567" becomes "1, 234567" and then "1, 234,
                    // 567".
                    cVal = val.Insert(a + x * 5, ", ");
                    val = cVal;
                }
                // When the digit count is a multiple of three, the first insert lands at index 0.
                // For example, "123456" becomes ", 123, 456", and removing the first two
                // characters gives "123, 456".
                if (a == 0)
                    val = val.Remove(0, 2);
            }
            if (val.Length > 2)
            {
                char[] chars = val.ToCharArray();
                // A leading minus sign is counted as a digit, so "-123" becomes "-, 123". This
                // step restores "-123".
                if (chars[0] == '-' && chars[1] == ',')
                    val = val.Remove(1, 2);
            }
            if (ds.Length > 1)
            {
                if (ds[1].Length > 1)
                    return val + "." + ds[1];
                else
                {
                    // A single fraction digit is padded, so "5" becomes "50". Longer fractions are
                    // kept as they are.
                    return val + "." + ds[1] + "0";
                }
            }
            // Whole numbers get ".00". For example, "1234" returns "1, 234.00".
            return val + ".00";
        }

        public string SQLString(string s)
        {
            // DisplayString reverses this swap, so "it's" is stored as "it`s" and displayed as
            // "it's". A backtick that was in the original text is also displayed as a quote.
            s = s.Replace("'", "`");
            return s;
        }

        public string DisplayString(string s)
        {
            s = s.Replace("`", "'");
            return s;
        }
    }
}
