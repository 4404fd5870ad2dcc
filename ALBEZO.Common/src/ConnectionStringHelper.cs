/*
 * Parses a semicolon-separated key=value string into a Hashtable, lets callers read or replace
 * single values, and rebuilds a string from the stored entries.
 */
using System;
using System.Collections;

namespace ALBEZO.Common
{
	public class ConnectionStringHelper
	{
		private Hashtable  parseConnectionString = new Hashtable();

		public ConnectionStringHelper(string connString)
		{
			string[] splittedConnectionString = connString.Split(";".ToCharArray());
			string[] keyValue;
			foreach (string token in splittedConnectionString)
			{
				// Quote characters are trimmed only at each token's ends, and a token without '='
				// (such as the empty one after a trailing ';') is dropped.
				keyValue = token.Trim("\"".ToCharArray()).Split("=".ToCharArray(), 2);
				if (keyValue.Length > 1)
				{
					// A repeated key makes Hashtable.Add throw. Everything after the first
					// '=' becomes the value.
					parseConnectionString.Add(keyValue[0].Trim(),keyValue[1]);
				}
			}
		}

		public string GetValue(string keyName)
		{
			// Lookup is case-sensitive, and a missing key returns null.
			return (string)parseConnectionString[keyName];
		}

		public void SetValue(string keyName, string newValue)
		{
			parseConnectionString[keyName] = newValue;

		}

		public string GetConnectionString()
		{
			string connectonString = string.Empty;
			foreach (DictionaryEntry entry in parseConnectionString)
			{
				// Hashtable enumeration order is not insertion order, so keys may come out in a
				// different order than they went in.
				connectonString += entry.Key + "=" + entry.Value + ";";
			}
			return connectonString;
		}
	}
}
