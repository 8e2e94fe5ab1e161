/*
 * Holds one character class name string, which starts empty when built without an argument.
 */
namespace MelviVan.WoWGuildRoster.Business.DropDowns
{
	public class DD_Class
	{
		public DD_Class()
		{
			_char_class = "";
		}

		public DD_Class(string _charClass)
		{
			_char_class = _charClass;
		}

	    public string Char_Class
		{
			get { return _char_class; }
			set { _char_class = value; }
		}

		private string _char_class;
	}
}
