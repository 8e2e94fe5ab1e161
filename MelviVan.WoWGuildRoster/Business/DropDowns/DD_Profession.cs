/*
 * Holds one profession name string, which starts empty when the parameterless constructor is used.
 */
namespace MelviVan.WoWGuildRoster.Business.DropDowns
{
	public class DD_Profession
	{
		public DD_Profession()
		{
			_char_prof = "";
		}

		public DD_Profession(string _charProf)
		{
			_char_prof = _charProf;
		}

	    public string Char_Prof
		{
			get { return _char_prof; }
			set { _char_prof = value; }
		}

		private string _char_prof;
	}
}
