/*
 * Holds static text helpers for Access SQL: quoting literals, escaping and restoring newlines,
 * case-insensitive token counting and replacement, bracketing reserved column names, nesting JOIN
 * clauses in parentheses, and normalizing OleDb parameter types. The provider calls
 * MakeAccessCompatibleSyntax and PostProcessParameters on every command it executes, and the other
 * methods serve those two or callers building SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;


namespace Solvetix.Core.Data
{
	class AccessHelper
	{
		/// <summary>
		/// Word-boundary characters for FindWordPosition. Underscore is included, so "my_type"
		/// contains the whole word "type".
		/// </summary>
		private const string NonAlphaChars = " !@#$%^&*()_+|\\-={}[]:\";',./<>?`~";
		public static string FixString(string st)
		{
			string res = string.Empty;
			// Doubles single quotes and wraps the result in quotes. Example: O'Neil becomes
			// 'O''Neil'.
			res = st.Replace("'", "''");

			res = res.Replace(Environment.NewLine, @"\n");

			return "'" + res + "'";
		}



		public static string FixReturnString(string st)
		{
			// Where Environment.NewLine is "\r\n", the two steps together turn each literal \n
			// into a space.
			string res = st.Replace(@"\n", Environment.NewLine);
			res = res.Replace("\r\n", " ");
			return res;
		}

		public static int GetTokenNumber(string astrSrc, string astrFind)
		{
			int iResult = 0;
			// Counts case-insensitive, possibly overlapping matches, starting at index 1. Example:
			// "a join b join c" with "join" gives 2.
			for (int i = 1; i < astrSrc.Length; i++)
				if (i + astrFind.Length <= astrSrc.Length)
				{
					if (astrSrc.Substring(i, astrFind.Length).ToLower() == astrFind.ToLower())
						iResult++;
				}
				else
					break;
			return iResult;
		}

		/// <summary>
		/// aiPosNum is 1-based. If there are fewer matches than aiPosNum, the source is returned
		/// unchanged.
		/// </summary>
		public static string ReplaceOccurence(string astrSrc, string astrFind, int aiPosNum, string astrReplace)
		{
			int iNumTmp = 0;
			string strResult = astrSrc;
			for (int i = 0; i < astrSrc.Length; i++)
				if (i + astrFind.Length <= astrSrc.Length)
				{
					if (astrSrc.Substring(i, astrFind.Length).ToLower() == astrFind.ToLower())
					{
						iNumTmp++;
						if (iNumTmp == aiPosNum)
						{
							strResult = astrSrc.Substring(0, i) + astrReplace +
								astrSrc.Substring(i + astrFind.Length, astrSrc.Length - i - astrFind.Length);
							break;
						}
					}
				}
				else
					break;
			return strResult;
		}


		public static int FindOneOfOccurencesPosition(string astrSrc, string[] astraFind, int aiPosNum)
		{
			int iNumTmp = 0;
			string strResult = astrSrc;
			// At each position the candidates are tested in array order, and every match counts
			// toward aiPosNum. The break leaves only the candidate loop for that position, once a
			// candidate would run past the end.
			for (int i = 1; i < astrSrc.Length; i++)
				foreach (string astrFind in astraFind)
					if (i + astrFind.Length <= astrSrc.Length)
					{
						if (astrSrc.Substring(i, astrFind.Length).ToLower() == astrFind.ToLower())
						{
							iNumTmp++;
							if (iNumTmp == aiPosNum)
								return i;
						}
					}
					else
						break;
			return -1;
		}


		// определить, является ли символ разделителем слов в English;
		// возможно, некоторые символы я упустил
		public static bool IsCharNonAlpha(char ch)
		{
			return NonAlphaChars.IndexOf(ch) >= 0;
		}

		// найти позицию слова в строке, возвращаемое значение соответствует
		// позиции 1, если слово найдено в самом начале строки;
		// -1 - если слово не найдено
		public static int FindWordPosition(string str, string word, int startPos)
		{
			// startPos is 0-based while the result is 1-based. Example: "select type from t" with
			// "type" matches at index 7 and returns 8.
			for (int i = startPos; i <= str.Length - word.Length; i++)
			{
				string tempWord = str.Substring(i, word.Length);
				if (
					((i == 0) || ((i > 0) && IsCharNonAlpha(str[i - 1]))) &&
					(tempWord.ToLower() == word.ToLower()) &&
					((i == str.Length - word.Length) || ((i < str.Length - word.Length) && IsCharNonAlpha(str[i + word.Length])))
				)
					return i + 1; // добавляем 1 потому нумерация строк начинается с нуля
			}
			return -1;
		}


		/// <summary>
		/// Brackets every whole-word occurrence of each listed name, matching case-insensitively.
		/// </summary>
		public static string MakeAccessCompatibleSyntax(string cmdText)
		{
			// The search resumes after the inserted text, because brackets are boundary characters
			// and "[type]" would otherwise match "type" again forever. Example: "SELECT type, size
			// FROM Files" becomes "SELECT [type], [size] FROM Files".
			string lsDbCmd = FixReturnString(cmdText);
			string[] befs = new[]{"number", "action","password","filename", "type", "size"};
			string[] aftr = new[] { "[number]", "[action]", "[password]", "[filename]", "[type]", "[size]" };
			string[] befstrs = new[] { "custom[action]", "email[password]" };
			string[] aftrstrs = new[] { "customaction", "emailpassword" };

			for (int i = 0; i < befs.Length; i++)
			{
				int pos = FindWordPosition(lsDbCmd, befs[i], 0);
				while (pos > -1)
				{
					// pos is 1-based, so pos - 1 is the 0-based start of the word.
					lsDbCmd = lsDbCmd.Remove(pos - 1, befs[i].Length);
					lsDbCmd = lsDbCmd.Insert(pos - 1, aftr[i]);
					pos = FindWordPosition(lsDbCmd, befs[i], pos - 1 + aftr[i].Length);
				}
			}
			for (int i = 0; i < befstrs.Length; i++)
			{
				// This second pass is an ordinary case-sensitive Replace, unlike the bracketing
				// pass.
				lsDbCmd = lsDbCmd.Replace(befstrs[i], aftrstrs[i]);
			}
			return lsDbCmd;
		}

		/// <summary>
		/// With n join keywords, n - 1 opening parentheses go after the first "from", and ") " goes
		/// before each join keyword from the second onward. Example: "select * from a inner join b
		/// on x inner join c on y" becomes "select * from( a inner join b on x ) inner join c on
		/// y".
		/// </summary>
		private static string FixInnerJoinSyntax(string res)
		{
			int deletedCount = 0;
			int insertedCount = 0;
			int conditionsCount = GetTokenNumber(res, "join");
			for (int i = 0; i < res.Length; i++)
			{
				if (res[i] == '(') deletedCount++;
			}
			if (conditionsCount > 1)
			{
				res = ReplaceOccurence(res, "from", 1, "from" + new string('(', conditionsCount - 1));
				insertedCount++;

				for (int i = 2; i <= conditionsCount; i++)
				{
					string[] strArr = { "inner join", "left outer join", "right outer join", "right join", "left join" };
					int permPos = FindOneOfOccurencesPosition(res, strArr, i);
					if (permPos >= 0)
						res = res.Insert(permPos, ") ");
					insertedCount++;
				}
			}

			return res;

		}

        /// <summary>
        /// Нормалиуем тип для OleDB
        /// </summary>
        /// <param name="qryCmd"></param>
		public static void PostProcessParameters(ref OleDbCommand qryCmd)
		{
			Type type = null;
			try
			{
				foreach (OleDbParameter par in qryCmd.Parameters)
				{
                    // A null value becomes DBNull so the provider sends SQL NULL.
                    if (par.Value == null) 
                        par.Value = DBNull.Value;

                    // Enum values are converted to their underlying integer type before the type
                    // mapping below.
                    if (par.Value.GetType().IsEnum)
                    {
                        type = Enum.GetUnderlyingType(par.Value.GetType());
                        par.Value = Convert.ChangeType(par.Value, type);
                    }
                    else
					    type = par.Value.GetType();

					// Int32, Decimal, Boolean and DateTime get explicit OleDb types; any other
					// type keeps the type OleDb inferred. Decimal values are sent as Double.
					if (type == typeof(Int32))
						par.OleDbType = OleDbType.Integer;
					else if (type == typeof(Decimal))
						par.OleDbType = OleDbType.Double;
					else if (type == typeof(Boolean))
						par.OleDbType = OleDbType.Boolean;
					else if (type == typeof(DateTime))
						par.OleDbType = OleDbType.Date;
				}
			}
			catch (Exception ae)
			{
				string s = ae.Message;
			}

		}


	}
}
