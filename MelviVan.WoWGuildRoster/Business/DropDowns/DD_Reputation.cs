/*
 * Holds a stat group and entry pair and joins them for display; both start empty by default.
 */
namespace MelviVan.WoWGuildRoster.Business.DropDowns
{
	public class DD_Reputation
	{
		public DD_Reputation()
		{
			_stat_entry = "";
			_stat_group = "";
		}

		/// <summary>
		/// Takes the group first, then the entry, the reverse of the field order.
		/// </summary>
		public DD_Reputation(string _statGroup, string _statEntry)
		{
			_stat_entry = _statEntry;
			_stat_group = _statGroup;
		}

	    public string Stat_Entry
		{
			get { return _stat_entry; }
			set { _stat_entry = value; }
		}

	    public string Stat_Group
		{
			get { return _stat_group; }
			set { _stat_group = value; }
		}

	    public string Rep_FullName
		{
			// For entry Foo and group Bar this gives Foo (Bar).
			get { return _stat_entry + " (" + _stat_group + ")"; }
		}

		private string _stat_entry;
		private string _stat_group;
	}
}
