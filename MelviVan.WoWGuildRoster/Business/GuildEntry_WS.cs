/*
 * Holds a flat, detached copy of one roster character, made of plain get/set properties over
 * backing fields. It is filled either property by property after the empty constructor, or by one
 * of two copying constructors. The GuildEntry constructor copies the scalar values. It reduces the
 * AltCharacters list to a count and the MainCharacter object to that character's name, so no
 * object graph is carried along. The QuickStatListItem constructor does the same and also copies
 * that item's single stat entry into StatName and StatValue. Instances share no state.
 */
using MelviVan.WoWGuildRoster.Business;

namespace MelviVan.WoWGuildRoster.Business
{
    /// <summary>
    /// Summary description for GuildEntry_WS
    /// </summary>
    public class GuildEntry_WS
    {
        /// <summary>
        /// Numeric fields start at 0 and string fields start null, so an object built with the
        /// empty constructor reports 0 and null until a caller sets them.
        /// </summary>
        private int _CharID = 0;
        private int _Roster_ID = 0;
        private string _Char_Server;
        private string _Char_Guild;
        private string _Char_Name;
        private string _Char_Race;
        private string _Char_Gender;
        private string _Char_Class;
        private int _Char_Level = 0;
        private string _Char_Spec;
        private int _Char_Spec1_Level = 0;
        private int _Char_Spec2_Level = 0;
        private int _Char_Spec3_Level = 0;
        private string _Char_Prof1;
        private int _Char_Prof1_Level = 0;
        private string _Char_Prof2;
        private int _Char_Prof2_Level = 0;
        
        private string _Game_Guild_RankName;
        private int _Primary_Char_Flag = 0;

        private string _Alt_to_Main_Name;
        /// <summary>
        /// Only a number is kept, not the alt characters themselves; the copying constructors set
        /// it from the source's AltCharacters list.
        /// </summary>
        private int _AltCount = 0;
        
        /// <summary>
        /// Copied unchanged from the source; the class neither builds nor checks this markup.
        /// </summary>
        private string _PopupHtml;

        /// <summary>
        /// These two are set only by the QuickStatListItem constructor; after the other
        /// constructors they stay null.
        /// </summary>
        private string _StatName;
        private string _StatValue;

        public int Char_ID
        {
            get { return _CharID; }
            set { _CharID = value; }
        }
        public int Roster_ID
        {
            get { return _Roster_ID; }
            set { _Roster_ID = value; }
        }
        public string Char_Server
        {
            get { return _Char_Server; }
            set { _Char_Server = value; }
        }
        public string Char_Guild
        {
            get { return _Char_Guild; }
            set { _Char_Guild = value; }
        }
        public string Char_Name
        {
            get { return _Char_Name; }
            set { _Char_Name = value; }
        }
        public string Char_Race
        {
            get { return _Char_Race; }
            set { _Char_Race = value; }
        }
        public string Char_Gender
        {
            get { return _Char_Gender; }
            set { _Char_Gender = value; }
        }
        public string Char_Class
        {
            get { return _Char_Class; }
            set { _Char_Class = value; }
        }
        public int Char_Level
        {
            get { return _Char_Level; }
            set { _Char_Level = value; }
        }
        public string Char_Spec
        {
            get { return _Char_Spec; }
            set { _Char_Spec = value; }
        }
        public int Char_Spec1_Level
        {
            get { return _Char_Spec1_Level; }
            set { _Char_Spec1_Level = value; }
        }
        public int Char_Spec2_Level
        {
            get { return _Char_Spec2_Level; }
            set { _Char_Spec2_Level = value; }
        }
        public int Char_Spec3_Level
        {
            get { return _Char_Spec3_Level; }
            set { _Char_Spec3_Level = value; }
        }
        public string Char_Prof1
        {
            get { return _Char_Prof1; }
            set { _Char_Prof1 = value; }
        }
        public int Char_Prof1_Level
        {
            get { return _Char_Prof1_Level; }
            set { _Char_Prof1_Level = value; }
        }
        public string Char_Prof2
        {
            get { return _Char_Prof2; }
            set { _Char_Prof2 = value; }
        }
        public int Char_Prof2_Level
        {
            get { return _Char_Prof2_Level; }
            set { _Char_Prof2_Level = value; }
        }
        public string Game_Guild_RankName
        {
            get { return _Game_Guild_RankName; }
            set { _Game_Guild_RankName = value; }
        }
        public int Primary_Char_Flag
        {
            get { return _Primary_Char_Flag; }
            set { _Primary_Char_Flag = value; }
        }
        public string Alt_to_Main_Name
        {
            get { return _Alt_to_Main_Name; }
            set { _Alt_to_Main_Name = value; }
        }
        public int AltCount
        {
            get { return _AltCount; }
            set { _AltCount = value; }
        }
        public string PopupHtml
        {
            get { return _PopupHtml; }
            set { _PopupHtml = value; }
        }
        public string StatName
        {
            get { return _StatName; }
            set { _StatName = value; }
        }
        public string StatValue
        {
            get { return _StatValue; }
            set { _StatValue = value; }
        }

        /// <summary>
        /// Leaves every field at its default, so callers must assign each property they need.
        /// </summary>
        public GuildEntry_WS()
        {
        }

        /// <summary>
        /// rosterSrc must not be null, because its properties are read with no check and a null
        /// source throws NullReferenceException on the first line. Assignments go through the
        /// public setters, which only store the value.
        /// </summary>
        public GuildEntry_WS(GuildEntry rosterSrc)
        {
            Char_ID = rosterSrc.Char_ID;
            Roster_ID = rosterSrc.Roster_ID;
            Char_Server = rosterSrc.Char_Server;
            Char_Guild = rosterSrc.Char_Guild;
            Char_Name = rosterSrc.Char_Name;
            Char_Race = rosterSrc.Char_Race;
            Char_Gender = rosterSrc.Char_Gender;
            Char_Class = rosterSrc.Char_Class;
            Char_Level = rosterSrc.Char_Level;
            Char_Spec = rosterSrc.Char_Spec;
            Char_Spec1_Level = rosterSrc.Char_Spec1_Level;
            Char_Spec2_Level = rosterSrc.Char_Spec2_Level;
            Char_Spec3_Level = rosterSrc.Char_Spec3_Level;
            Char_Prof1 = rosterSrc.Char_Prof1;
            Char_Prof1_Level = rosterSrc.Char_Prof1_Level;
            Char_Prof2 = rosterSrc.Char_Prof2;
            Char_Prof2_Level = rosterSrc.Char_Prof2_Level;
            Game_Guild_RankName = rosterSrc.Game_Guild_RankName;
            Primary_Char_Flag = rosterSrc.Primary_Char_Flag;
            PopupHtml = rosterSrc.PopupHtml;
            // A null alt list counts as zero rather than throwing; for example, a source with
            // three alts gives AltCount 3, and a source with a null list gives 0.
            if (rosterSrc.AltCharacters != null)
            {
                AltCount = rosterSrc.AltCharacters.Count;
            }
            else
                AltCount = 0;
            // There is no else branch, so when MainCharacter is null Alt_to_Main_Name keeps its
            // previous value, which is null for a new object.
            if (rosterSrc.MainCharacter != null)
            {
                Alt_to_Main_Name = rosterSrc.MainCharacter.Char_Name;
            }
        }

        /// <summary>
        /// Repeats the GuildEntry copy step for step and then adds the stat pair, so a change to
        /// the shared fields has to be made in both constructors. A null rosterSrc fails in the
        /// same way.
        /// </summary>
        public GuildEntry_WS(QuickStatListItem rosterSrc)
        {
            Char_ID = rosterSrc.Char_ID;
            Roster_ID = rosterSrc.Roster_ID;
            Char_Server = rosterSrc.Char_Server;
            Char_Guild = rosterSrc.Char_Guild;
            Char_Name = rosterSrc.Char_Name;
            Char_Race = rosterSrc.Char_Race;
            Char_Gender = rosterSrc.Char_Gender;
            Char_Class = rosterSrc.Char_Class;
            Char_Level = rosterSrc.Char_Level;
            Char_Spec = rosterSrc.Char_Spec;
            Char_Spec1_Level = rosterSrc.Char_Spec1_Level;
            Char_Spec2_Level = rosterSrc.Char_Spec2_Level;
            Char_Spec3_Level = rosterSrc.Char_Spec3_Level;
            Char_Prof1 = rosterSrc.Char_Prof1;
            Char_Prof1_Level = rosterSrc.Char_Prof1_Level;
            Char_Prof2 = rosterSrc.Char_Prof2;
            Char_Prof2_Level = rosterSrc.Char_Prof2_Level;
            Game_Guild_RankName = rosterSrc.Game_Guild_RankName;
            Primary_Char_Flag = rosterSrc.Primary_Char_Flag;
            PopupHtml = rosterSrc.PopupHtml;
            // Same null-to-zero rule as the GuildEntry constructor.
            if (rosterSrc.AltCharacters != null)
            {
                AltCount = rosterSrc.AltCharacters.Count;
            }
            else
                AltCount = 0;
            if (rosterSrc.MainCharacter != null)
            {
                Alt_to_Main_Name = rosterSrc.MainCharacter.Char_Name;
            }

            // Stat_Entry maps to StatName and Stat_Value maps to StatValue; both are copied as
            // they are.
            StatName = rosterSrc.Stat_Entry;
            StatValue = rosterSrc.Stat_Value;
        }
    }
}
