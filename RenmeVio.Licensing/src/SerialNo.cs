/*
 * Generates and checks four-part base-36 serials: a type prefix, a number taken from a new GUID,
 * and two check values derived from the first two. Check recomputes both check values, and
 * GetSerialType maps the prefix back to a type.
 */
using System;
namespace RenmeVio.Licensing
{

	public class SerialNo
	{
		public static string Generate(SerialTypeEnum seed)
		{
            string strSeed;
            switch (seed)
			{
				case SerialTypeEnum.Registered:
					strSeed = "LGEA";
					break;
				case SerialTypeEnum.Customers:
					strSeed = "LGEW";
					break;
				case SerialTypeEnum.Trial:
					strSeed = "LGED";
					break;
                case SerialTypeEnum.InitialTrial:
                    strSeed = "LGEG";
                    break;
                case SerialTypeEnum.NinetyDayTrial:
                    strSeed = "LGEH";
                    break;
                default:
					// An unknown type gets an empty prefix, which ConvertTo2Base turns into 0.
					strSeed = string.Empty;
					break;
			}

			long num0 = ConvertTo2Base(strSeed);
            Guid gid = Guid.NewGuid();
			long num1 = GUID2Int(gid);

			// Integer division: for num0 = 100 and num1 = 30, num2 is 130/5 = 26 and num3 is 70/7
			// = 10.
			long num2 = Math.Abs(num0 + num1) / 5;
			long num3 = Math.Abs(num0 - num1) / 7;

			string strSer = string.Format("{0}-{1}-{2}-{3}",
				ConvertTo36Base(num0),
				ConvertTo36Base(num1),
				ConvertTo36Base(num2),
				ConvertTo36Base(num3));

			return strSer;
		}

		private static int GUID2Int(Guid gd)
		{
			// The hash only needs to vary between calls, because Check reads this part back and
			// does not recompute it.
			return Math.Abs(gd.ToString().GetHashCode());
		}

		public static bool Check(string strSer)
		{
			// A serial with fewer than four parts fails inside the try and returns false.
			string[] aryStrs = strSer.Split('-');
			long num0, num1, num2, num3;
			try
			{
				num0 = ConvertTo2Base(aryStrs[0]);
				num1 = ConvertTo2Base(aryStrs[1]);
				num2 = ConvertTo2Base(aryStrs[2]);
				num3 = ConvertTo2Base(aryStrs[3]);
			}
			catch
			{
				return false;
			}
			// Both check values must match the values recomputed from the first two parts.
			if (num2 != Math.Abs(num0 + num1) / 5)
				return false;
			if (num3 != Math.Abs(num0 - num1) / 7)
				return false;

			return true;
		}

		public static SerialTypeEnum GetSerialType(string strSer)
		{
			string[] aryStrs = strSer.Split('-');
			switch (aryStrs[0])
			{
				case "LGEA":
					return SerialTypeEnum.Registered;
				case "LGEW":
					return SerialTypeEnum.Customers;
				case "LGED":
					return SerialTypeEnum.Trial;
                case "LGEG":
                    return SerialTypeEnum.InitialTrial;
                case "LGEH":
                    return SerialTypeEnum.NinetyDayTrial;
            }
            // Any unrecognised prefix is treated as Trial.
            return SerialTypeEnum.Trial;
		}

		private static long ConvertTo2Base(string strN)
		{
			// translate 36 base number to Int64

			long lonSum = 0L;
			int flag = 0;

			for (int i = strN.Length - 1; i >= 0; --i)
			{
				long tt = (long)Char2Int(strN[i]);
				// The rightmost character has weight 36^0, so "1A" gives 1*36 + 10 = 46.
				lonSum += tt * Convert.ToInt64(Math.Pow((double)36, (double)(flag++)));
			}
			return lonSum;
		}

		private static int Char2Int(char c)
		{
			if (Char.IsDigit(c))
				return Convert.ToInt32(c.ToString());
			// 'A' through 'Z' map to 10 through 35; lowercase letters are not rejected and map
			// higher, for example 'a' to 42.
			return (byte)c - (int)('A' - 10);
		}

		private static char Int2Char(long c)
		{
			if (c >= 0L && c <= 9L)
				return Convert.ToChar(c.ToString());
			return Convert.ToChar((long)'A' + c - (long)10);
		}

		private static string ConvertTo36Base(long aiNum)
		{
			// translate Int64 to 36 based string
			string strRet = string.Empty;

			long mod = aiNum % (long)36;
			long div = aiNum / (long)36;

			// The recursion emits higher digits first, so 46 becomes "1" followed by "A".
			if (div != 0)
				strRet = ConvertTo36Base(div);
			string strLast = (Int2Char(mod)).ToString();
			return strRet + strLast;
		}
	}

  public enum SerialTypeEnum
	{
		Registered,
		Customers,
		Trial,
        InitialTrial,   // Used for 7 days
        NinetyDayTrial  // Used for 90 days
	}
}
