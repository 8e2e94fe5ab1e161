/*
 * Holds one key and value pair, taking the key from the row's first column and the value from its
 * second, so the query's column order decides which is which.
 */
using System.Data;
using MelviVan.Common;

namespace MelviVan.WoWGuildRoster.Business
{
	public class DropDownVal
	{
		public DropDownVal()
		{
			_key = "";
			_value = "";
		}

		public DropDownVal(DataRow rosterSrc)
			: this()
		{
			_key = SqlDataUtils.RetrieveDbString(rosterSrc[0]);
			_value = SqlDataUtils.RetrieveDbString(rosterSrc[1]);
		}

	    public string Key
		{
			get { return _key; }
			set { _key = value; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		protected string _key;
		protected string _value;
	}
}
