using System;
using System.Collections.Generic;
using Kralizek.WoWArmoryParser;
using MelviVan.WoWGuildRoster;
using MelviVan.WoWGuildRoster.Business.Exceptions;

namespace MelviVan.WoWGuildRoster.Business {
  /// <summary>
  /// Turns armory records into GuildEntry rows and GuildEntryStat rows. The GuildRosterController
  /// calls here read and write the database.
  /// </summary>
  public class KralizekArmoryParser {
    private static string _namespace = "MelviVan.WoWGuildRoster.Business";
    /// <summary>
    /// _className prefixes the source label written with logged exceptions.
    /// </summary>
    private static string _className = _namespace + ".KralizekArmoryParser";

    /// <summary>
    /// Bleh, there really should be just one region enum defined somewhere. 
    /// </summary>
    /// <param name="wgrRegion">WGR Region Enum</param>
    /// <returns>Kralizek RegionEnum</returns>
    public static RegionEnum KralizekRegion( WarcraftRegions wgrRegion ) {
      // Any region other than EU, including future enum values, falls back to US.
      switch( wgrRegion ) {
        case WarcraftRegions.EU:
          return RegionEnum.EU;
        case WarcraftRegions.US:
          return RegionEnum.US;
        default:
          return RegionEnum.US;
      }//end switch
    }//end KralizekRegion

    /// <summary>
    /// A rather tamer processor for minimalist trim
    /// </summary>
    /// <param name="armoryGuildMember">Guild member record</param>
    /// <param name="serverName">Server name</param>
    /// <param name="rosterID">Current roster ID</param>
    /// <param name="loadID">Load ID</param>
    /// <returns>GuildEntry</returns>
    public static GuildEntry ProcessArmoryCharEntry(GuildMember armoryGuildMember, string serverName, int rosterID, int loadID) {
      // instantiate our WGR formatted entry
      GuildEntry charEntry = new GuildEntry();

      // The stored row for this name and server is reused so its IDs and other columns survive. A
      // brand-new entry is used only when none exists.
      charEntry = GuildRosterController.GetCharEntry_DB(armoryGuildMember.Name, serverName);
      if (charEntry == null) {            // couldnt find it, need to add it as a new entry
        charEntry = new GuildEntry();
      }//end charEntry NULL test
      // Only the roster-level fields are overwritten; stats are not touched by this overload.
      charEntry.Char_Name = armoryGuildMember.Name;
      charEntry.Char_Server = serverName;
      charEntry.Game_Guild_Rank = armoryGuildMember.Rank;
      charEntry.Char_Gender = armoryGuildMember.Gender.ToString();
      charEntry.Char_Race = armoryGuildMember.Race.ToString();
      charEntry.Char_Class = armoryGuildMember.CharClass.ToString();
      charEntry.Char_Level = armoryGuildMember.Level;

      return charEntry;
    }//end ProcessArmoryCharEntry

    /// <summary>
    /// The full on processor for character info
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="serverName">Server name</param>
    /// <param name="rosterID">RosterID</param>
    /// <param name="loadID">Load ID</param>
    /// <param name="updated">Updated determination</param>
    /// <returns>Guild Entry</returns>
    public static GuildEntry ProcessArmoryCharEntry(Character armoryCharInfo, string serverName, int rosterID, int loadID, ref bool updated) {
      // instantiate our WGR formatted entry
      GuildEntry charEntry = new GuildEntry();

      int rosterID_orig = -1;      // temp storage for original rosterID
      // updated stays false unless the character is valid and either flagged for update or newer
      // than the stored login. Callers use it to tell whether anything was rewritten.
      updated = false;
      charEntry = GuildRosterController.GetCharEntry_DB(armoryCharInfo.Name, serverName);
      if (charEntry == null) {            // couldnt find it, need to add it as a new entry
        charEntry = new GuildEntry();
        rosterID_orig = -1;
      } else {//end charEntry NULL test
        // A new character gets -1. Either way, this stored roster ID, not the rosterID argument,
        // goes to the sub-processors below.
        rosterID_orig = charEntry.Roster_ID;
      }//end charEntry NULL else

      // only process valid chars where the last login date is different
      if (armoryCharInfo.IsValid && ((charEntry.NeedsToBeUpdated) || (charEntry.Game_Last_Login < armoryCharInfo.LastUpdate))) {
        // Create the base character entry
        charEntry.Char_Name = armoryCharInfo.Name.ToString();
        // Server and guild come from the armory data, so they can differ from the serverName used
        // for the lookup.
        charEntry.Char_Server = armoryCharInfo.Realm;
        charEntry.Char_Guild = armoryCharInfo.GuildName;
        charEntry.Char_Gender = armoryCharInfo.Gender.ToString();
        charEntry.Char_Race = armoryCharInfo.Race.ToString();
        charEntry.Char_Class = armoryCharInfo.CharClass.ToString();
        charEntry.Char_Level = armoryCharInfo.Level;
        // This value is compared against LastUpdate on the next load. A rerun with unchanged
        // armory data skips the character unless NeedsToBeUpdated is set.
        charEntry.Game_Last_Login = armoryCharInfo.LastUpdate;

        // Next, we have to create all of the character stats 
        // Profs
        // --------
        ProcessArmoryCharEntry_Profs(ref armoryCharInfo, ref charEntry, rosterID_orig, loadID);

        // Specs
        // --------
        ProcessArmoryCharEntry_Specs(ref armoryCharInfo, ref charEntry, rosterID_orig, loadID);

        // Stats
        // --------
        ProcessArmoryCharEntry_Stats(ref armoryCharInfo, ref charEntry, rosterID_orig, loadID);

        // Set only after profs, specs and stats all return without throwing.
        charEntry.LoadStatus_Enum = WGR_LoadStatus.Successful;

        updated = true;
      }// end if IsValid

      return charEntry;
    }//end ProcessArmoryCharEntry

    /// <summary>
    /// Inserts profession entries
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="charEntry">WGR Guild entry</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    protected static void ProcessArmoryCharEntry_Profs(ref Character armoryCharInfo, ref GuildEntry charEntry, int rosterID, int loadID) {
      // Only the first two professions are copied to Prof1 and Prof2. A missing or null slot
      // leaves the previous value on the entry.
      if (armoryCharInfo.Skills != null) {
        if (armoryCharInfo.Skills.Professions != null) {
          if (armoryCharInfo.Skills.Professions.Count >= 1) {
            if (armoryCharInfo.Skills.Professions[0] != null) {
              charEntry.Char_Prof1 = armoryCharInfo.Skills.Professions[0].Name.ToString();
              charEntry.Char_Prof1_Level = armoryCharInfo.Skills.Professions[0].Value;
            }//end if primary prof not null
          }//end if professions count >=1

          if (armoryCharInfo.Skills.Professions.Count >= 2) {
            if (armoryCharInfo.Skills.Professions[1] != null) {
              charEntry.Char_Prof2 = armoryCharInfo.Skills.Professions[1].Name.ToString();
              charEntry.Char_Prof2_Level = armoryCharInfo.Skills.Professions[1].Value;
            }//end if secondary prof not null
          }//end if professions count >= 2
        }//end if Professions not null
      }//end if armoryCharInfo.Skills not null
    }//end ProcessArmoryCharEntry_Profs

    /// <summary>
    /// Insert spec data
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="charEntry">WGR Guild entry</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    protected static void ProcessArmoryCharEntry_Specs(ref Character armoryCharInfo, ref GuildEntry charEntry, int rosterID, int loadID) {
      // Each spec that is present is passed with its TalentGroup; an absent spec leaves the entry
      // untouched.
      if (armoryCharInfo.TalentSpec1 != null) {
        charEntry.AssignSpec(armoryCharInfo.TalentSpec1.PrimaryTree, armoryCharInfo.TalentSpec1.TreeOne, armoryCharInfo.TalentSpec1.TreeTwo, armoryCharInfo.TalentSpec1.TreeThree, armoryCharInfo.TalentSpec1.TalentGroup);
      }//end if spec 1 != null

      if (armoryCharInfo.TalentSpec2 != null) {
        charEntry.AssignSpec(armoryCharInfo.TalentSpec2.PrimaryTree, armoryCharInfo.TalentSpec2.TreeOne, armoryCharInfo.TalentSpec2.TreeTwo, armoryCharInfo.TalentSpec2.TreeThree, armoryCharInfo.TalentSpec2.TalentGroup);
      }//end if spec 2 != null

      // If both specs report active, spec 1 wins. If neither does, Char_Spec_Active keeps its
      // previous value.
      if (armoryCharInfo.TalentSpec1 != null && armoryCharInfo.TalentSpec1.ActiveTalent == 1)
        charEntry.Char_Spec_Active = 1;
      else if (armoryCharInfo.TalentSpec2 != null && armoryCharInfo.TalentSpec2.ActiveTalent == 1)
        charEntry.Char_Spec_Active = 2;
    }//end ProcessArmoryCharEntry_Specs


    /// <summary>
    /// Insert stat data
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="charEntry">WGR Guild entry</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    protected static void ProcessArmoryCharEntry_Stats(ref Character armoryCharInfo, ref GuildEntry charEntry, int rosterID, int loadID) {
      // Lets hold our stats somewhere first and delete them all in one clump
      List<GuildEntryStat> charStats = new List<GuildEntryStat>();

      // Health/Mana Bar
      // Insert our health and mana bar first
      ProcessArmoryCharEntry_Stats_Bars(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Reputations
      if (armoryCharInfo.Reputations != null) {
        // Reputation failures are logged inside the call and do not stop the other stat groups.
        ProcessArmoryCharEntry_Stats_Reps(armoryCharInfo.GroupedReputations, charEntry.Char_ID, rosterID, loadID, ref charStats);
      }//end if reputations != null

      // Base Stats
      ProcessArmoryCharEntry_Stats_Base(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Defenses
      ProcessArmoryCharEntry_Stats_Defense(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Melee
      ProcessArmoryCharEntry_Stats_Melee(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Ranged
      ProcessArmoryCharEntry_Stats_Ranged(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Spell
      ProcessArmoryCharEntry_Stats_Spell(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Resistances
      ProcessArmoryCharEntry_Stats_Resists(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Armor Proficiencies
      ProcessArmoryCharEntry_Stats_Armor(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Professions
      ProcessArmoryCharEntry_Stats_Profs(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Secondary Skills
      ProcessArmoryCharEntry_Stats_SecSkills(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Weapons Skills
      ProcessArmoryCharEntry_Stats_Weapons(ref armoryCharInfo, charEntry.Char_ID, rosterID, loadID, ref charStats);

      // Arena Teams
      if ((armoryCharInfo.Team2v2 != null) && (armoryCharInfo.Team2v2.Name != null) && (armoryCharInfo.Team2v2.Name != "")) {
        // Teams with a null or empty name are skipped, so no "Unknown" or blank team rows are
        // written for them.
        ProcessArmoryCharEntry_Stats_ArenaTeams(armoryCharInfo.Team2v2, charEntry.Char_ID, charEntry.Char_Name, rosterID, loadID, ref charStats);
      }//end if 2v2 not null

      if ((armoryCharInfo.Team3v3 != null) && (armoryCharInfo.Team3v3.Name != null) && (armoryCharInfo.Team3v3.Name != "")) {
        ProcessArmoryCharEntry_Stats_ArenaTeams(armoryCharInfo.Team3v3, charEntry.Char_ID, charEntry.Char_Name, rosterID, loadID, ref charStats);
      }
      if ((armoryCharInfo.Team5v5 != null) && (armoryCharInfo.Team5v5.Name != null) && (armoryCharInfo.Team5v5.Name != "")) {
        ProcessArmoryCharEntry_Stats_ArenaTeams(armoryCharInfo.Team5v5, charEntry.Char_ID, charEntry.Char_Name, rosterID, loadID, ref charStats);
      }

      // Deletion happens only after every stat has been collected, so an exception during
      // collection leaves the old rows in place. Only these three types are cleared here; the
      // other groups are just added.
      GuildRosterController.DeleteCharEntryStats_ByCharEntry(charEntry.Char_ID, WarcraftStatTypes.ArenaTeams);
      GuildRosterController.DeleteCharEntryStats_ByCharEntry(charEntry.Char_ID, WarcraftStatTypes.Professions);
      GuildRosterController.DeleteCharEntryStats_ByCharEntry(charEntry.Char_ID, WarcraftStatTypes.SecondarySkills);

      // update char stats
      foreach (GuildEntryStat stat in charStats) {
        // Stats are saved one call at a time in collection order. Bars, reps, base, defense,
        // melee, ranged, spell, resists, armor, profs, secondary skills, weapons, then arena
        // teams.
        GuildRosterController.AddCharEntryStat(stat);
      }//end foreach stat
    }//end ProcessArmoryCharEntry_Stats

    /// <summary>
    /// Bars are health and mana - looks weird, but whatever, they are the "HealthBar" and "SecondBar"
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Bars(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      // HealthBar and SecondBar are dereferenced without a null test, so both must be present.
      // Their type string goes into the text column.
      _charStats.Add(new GuildEntryStat(entryID, WGRConstants.WowStatType_Int(WarcraftStatTypes.GuildRoster), "Base Stats", "HealthBarTotal", armoryCharInfo.HealthBar.Total, armoryCharInfo.HealthBar.ToTypeString()));
      _charStats.Add(new GuildEntryStat(entryID, WGRConstants.WowStatType_Int(WarcraftStatTypes.GuildRoster), "Base Stats", "SecondBarTotal", armoryCharInfo.SecondBar.Total, armoryCharInfo.SecondBar.ToTypeString()));
    }//end ProcessArmoryCharEntry_Stats_Bars

    /// <summary>
    /// Base stats are agility, strength, etc - only the basic ones, not sure if there are more...
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Base(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.BaseStats != null) {
        // The stat type index is looked up once per group and shared by every row in it.
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.BaseStats);
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Base Stats", "Agility", armoryCharInfo.BaseStats.Agility));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Base Stats", "Armor", armoryCharInfo.BaseStats.Armor));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Base Stats", "Intellect", armoryCharInfo.BaseStats.Intellect));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Base Stats", "Spirit", armoryCharInfo.BaseStats.Spirit));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Base Stats", "Stamina", armoryCharInfo.BaseStats.Stamina));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Base Stats", "Strength", armoryCharInfo.BaseStats.Strength));
      }
    }//end ProcessArmoryCharEntry_Stats_Base

    /// <summary>
    /// Defense stats, block, dodge, guarding, etc.
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Defense(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Defense != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Defense);
        // Only Defense itself is null-checked. Armor, Block, Defense, Dodge, Parry and Resilience
        // must all be non-null, or the first missing one throws out of the stats step.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Armor", "Base", armoryCharInfo.Defense.Armor.Base));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Armor", "DamageReductionPercent", armoryCharInfo.Defense.Armor.DamageReductionPercent));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Armor", "Effective", armoryCharInfo.Defense.Armor.Effective));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Block", "IncreasedByRating", armoryCharInfo.Defense.Block.IncreasedByRating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Block", "Percent", armoryCharInfo.Defense.Block.Percent));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Block", "Rating", armoryCharInfo.Defense.Block.Rating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Defense", "Rating", armoryCharInfo.Defense.Defense.Rating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Defense", "Value", armoryCharInfo.Defense.Defense.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Dodge", "IncreasedByRating", armoryCharInfo.Defense.Dodge.IncreasedByRating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Dodge", "Percent", armoryCharInfo.Defense.Dodge.Percent));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Dodge", "Rating", armoryCharInfo.Defense.Dodge.Rating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Parry", "IncreasedByRating", armoryCharInfo.Defense.Parry.IncreasedByRating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Parry", "Percent", armoryCharInfo.Defense.Parry.Percent));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Parry", "Rating", armoryCharInfo.Defense.Parry.Rating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resilience", "DamageReduction", armoryCharInfo.Defense.Resilience.DamageReduction));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resilience", "HitReduction", armoryCharInfo.Defense.Resilience.HitReduction));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resilience", "Rating", armoryCharInfo.Defense.Resilience.Rating));
      }
    }//end ProcessArmoryCharEntry_Stats_Defense

    /// <summary>
    /// Melee stats - attack power, speed, damage, skills, ratings
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Melee(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Melee != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Melee);
        // As with Defense, every nested object under Melee must be present.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "AttackPower", "Base", armoryCharInfo.Melee.AttackPower.Base));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "AttackPower", "Effective", armoryCharInfo.Melee.AttackPower.Effective));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "AttackPower", "IncreasedDPS", armoryCharInfo.Melee.AttackPower.IncreasedDPS));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritChance", "IncreasedByRating", armoryCharInfo.Melee.CritChance.IncreasedByRating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritChance", "Percent", armoryCharInfo.Melee.CritChance.Percent));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritChance", "Rating", armoryCharInfo.Melee.CritChance.Rating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HitRating", "IncreasedHitChance", armoryCharInfo.Melee.HitRating.IncreasedHitChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HitRating", "Value", armoryCharInfo.Melee.HitRating.Value));
        // The "Damage" row stores DPS rather than a min/max range; the same holds for OffHand and
        // Ranged.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "MainHand", "Damage", armoryCharInfo.Melee.MainHand.Damage.DPS));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "MainHand", "Skill", armoryCharInfo.Melee.MainHand.Skill.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "MainHand", "Speed", armoryCharInfo.Melee.MainHand.Speed.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "OffHand", "Damage", armoryCharInfo.Melee.OffHand.Damage.DPS));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "OffHand", "Skill", armoryCharInfo.Melee.OffHand.Skill.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "OffHand", "Speed", armoryCharInfo.Melee.OffHand.Speed.Value));
      }
    }//end ProcessArmoryCharEntry_Stats_Melee

    /// <summary>
    /// Ranged stats - attack power, speed, damage, skills, ratings
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Ranged(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Ranged != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Ranged);
        // Every nested object under Ranged must be present.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "AttackPower", "Base", armoryCharInfo.Ranged.AttackPower.Base));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "AttackPower", "Effective", armoryCharInfo.Ranged.AttackPower.Effective));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "AttackPower", "IncreasedDPS", armoryCharInfo.Ranged.AttackPower.IncreasedDPS));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritChance", "IncreasedByRating", armoryCharInfo.Ranged.CritChance.IncreasedByRating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritChance", "Percent", armoryCharInfo.Ranged.CritChance.Percent));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritChance", "Rating", armoryCharInfo.Ranged.CritChance.Rating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HitRating", "IncreasedHitChance", armoryCharInfo.Ranged.HitRating.IncreasedHitChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HitRating", "Value", armoryCharInfo.Ranged.HitRating.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Weapon", "Damage", armoryCharInfo.Ranged.Weapon.Damage.DPS));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Weapon", "Skill", armoryCharInfo.Ranged.Weapon.Skill.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Weapon", "Speed", armoryCharInfo.Ranged.Weapon.Speed.Value));
      }
    }//end ProcessArmoryCharEntry_Stats_Ranged

    /// <summary>
    /// Spell stats - critchance, damage, healing, hit rating, mana, penetration
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Spell(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Spell != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Spell);
        // Every school object under Spell, and HitRating and ManaRegen, must be present.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Arcane", "CritChance", armoryCharInfo.Spell.Arcane.CritChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Arcane", "DamageBonus", armoryCharInfo.Spell.Arcane.DamageBonus));
        // Single-value stats repeat the name as the subject, so every row still has a subject/name
        // pair.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "CritRating", "CritRating", armoryCharInfo.Spell.CritRating));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Fire", "CritChance", armoryCharInfo.Spell.Fire.CritChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Fire", "DamageBonus", armoryCharInfo.Spell.Fire.DamageBonus));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Frost", "CritChance", armoryCharInfo.Spell.Frost.CritChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Frost", "DamageBonus", armoryCharInfo.Spell.Frost.DamageBonus));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HealingBonus", "HealingBonus", armoryCharInfo.Spell.HealingBonus));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HitRating", "IncreasedHitChance", armoryCharInfo.Spell.HitRating.IncreasedHitChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "HitRating", "Value", armoryCharInfo.Spell.HitRating.Value));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Holy", "CritChance", armoryCharInfo.Spell.Holy.CritChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Holy", "DamageBonus", armoryCharInfo.Spell.Holy.DamageBonus));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "ManaRegen", "WhileCasting", armoryCharInfo.Spell.ManaRegen.WhileCasting));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "ManaRegen", "WhileNotCasting", armoryCharInfo.Spell.ManaRegen.WhileNotCasting));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Nature", "CritChance", armoryCharInfo.Spell.Nature.CritChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Nature", "DamageBonus", armoryCharInfo.Spell.Nature.DamageBonus));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Shadow", "CritChance", armoryCharInfo.Spell.Shadow.CritChance));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Shadow", "DamageBonus", armoryCharInfo.Spell.Shadow.DamageBonus));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "SpellPenetration", "SpellPenetration", armoryCharInfo.Spell.SpellPenetration));
      }
    }//end ProcessArmoryCharEntry_Stats_Spell

    /// <summary>
    /// Resistance stats, actually part of base stats in Blizzard's Move Character Data
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Resists(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Resistances != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Resistances);
        // One row per school under the shared "Resistance" subject.
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resistance", "Arcane", armoryCharInfo.Resistances.ArcaneRes));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resistance", "Fire", armoryCharInfo.Resistances.FireRes));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resistance", "Frost", armoryCharInfo.Resistances.FrostRes));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resistance", "Holy", armoryCharInfo.Resistances.HolyRes));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resistance", "Nature", armoryCharInfo.Resistances.NatureRes));
        _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Resistance", "Shadow", armoryCharInfo.Resistances.ShadowRes));
      }
    }//end ProcessArmoryCharEntry_Stats_Resists

    /// <summary>
    /// Armor proficiencies - which armor types is the character proficient in
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Armor(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Skills != null && armoryCharInfo.Skills.ArmorProficiencies != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Proficiencies);
        foreach (Skill armorProficiency in armoryCharInfo.Skills.ArmorProficiencies) {
          // One row per proficiency. The skill name becomes the stat name and the key goes into
          // the text column.
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Armor Profs", armorProficiency.Name, armorProficiency.Value, armorProficiency.Key));
        }//end foreach armor proficiency
      }//end if ArmorProficiencies not null
    }//end ProcessArmoryCharEntry_Stats_Armor

    /// <summary>
    /// Professions - which professions is the character skilled in, bonus items - check Skills.BonusProfessions
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Profs(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Skills != null && armoryCharInfo.Skills.Professions != null) {
        // Unlike Char_Prof1 and Char_Prof2, this stores every profession in the list.
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Professions);
        foreach (Skill prof in armoryCharInfo.Skills.Professions) {
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Profession", prof.Name, prof.Value, prof.Key));
        }//end foreach professions
      }//end if Professions not null
    }//end ProcessArmoryCharEntry_Stats_Profs

    /// <summary>
    /// Secondary skills - low level skills, like fishing, cooking & first aid
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_SecSkills(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Skills != null && armoryCharInfo.Skills.SecondarySkills != null) {
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.SecondarySkills);
        foreach (Skill secondarySkill in armoryCharInfo.Skills.SecondarySkills) {
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Secondary Skills", secondarySkill.Name, secondarySkill.Value, secondarySkill.Key));
        }//end foreach secondary skill
      }//end if SecondarySkills not null
    }//end ProcessArmoryCharEntry_Stats_SecSkills

    /// <summary>
    /// Weapons skills - which weapons is the character proficient in
    /// </summary>
    /// <param name="armoryCharInfo">Character record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_Weapons(ref Character armoryCharInfo, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      if (armoryCharInfo.Skills != null && armoryCharInfo.Skills.WeaponsSkills != null) {
        // Weapon skills share the Proficiencies stat type with armor proficiencies. Only the
        // subject ("Weapon Skills" vs "Armor Profs") tells them apart.
        int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.Proficiencies);
        foreach (Skill armorProficiency in armoryCharInfo.Skills.WeaponsSkills) {
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, "Weapon Skills", armorProficiency.Name, armorProficiency.Value, armorProficiency.Key));
        }//end foreach weapon skill
      }//end if WeaponsSkills not null
    }//end ProcessArmoryCharEntry_Stats_Weapons

    /// <summary>
    /// Reputations, WGR inserts each record into a guildstats table to reduce number of tables and queries.
    /// </summary>
    /// <param name="armoryReps">Reps record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charReps">List of reps to update</param>
    protected static void ProcessArmoryCharEntry_Stats_Reps(Reputations armoryReps, int entryID, int rosterID, int loadID, ref List<GuildEntryStat> _charReps) {
      // There are two catch levels. The inner one logs and skips a single bad reputation. The
      // outer one covers failures while walking the collections, and rows added before the failure
      // stay in the list.
      try {
        if (armoryReps != null) {
          foreach (GroupedReputationCollection armoryRepList in armoryReps.FactionsCollection) {
            if (armoryRepList != null) {
              foreach (KeyValuePair<string, Reputation> armoryRep in armoryRepList) {
                try {
                  // The reputation group name is the subject and the standing status goes into the
                  // text column.
                  GuildEntryStat entryRep = new GuildEntryStat(entryID, WGRConstants.WowStatType_Int(WarcraftStatTypes.Reputations), armoryRepList.Name, armoryRep.Value.Name, armoryRep.Value.Value, armoryRep.Value.Status.ToString());
                  _charReps.Add(entryRep);
                } catch (Exception ex) {
                  // -1 is passed where no stat row ID exists yet.
                  WoWGuildRosterException guildException = new GuildCharEntryStatError(ex, loadID, rosterID, entryID, -1, _className + ".ProcessArmoryReputations - Exception while parsing reputation");
                  guildException.WriteExceptionToDB();
                }
              }//end foreach rep
            }//end if rep not null
          }//end foreach armoryRep
        }//end if reputation not null
      } catch ( Exception ex ) {
          // The logged source is the class name followed directly by the method name.
          WoWGuildRosterException guildException = new GuildCharEntryError(ex, loadID, rosterID, entryID, _className + "ProcessArmoryCharEntry_Stats_Reps()");
          guildException.WriteExceptionToDB();
        }//end catch
      }//end ProcessArmoryCharEntry_Stats_Reps

    /// <summary>
    /// Arena teams, WGR inserts each team into guildstats with a subject of TeamSubjectX
    /// </summary>
    /// <param name="arenaTeamInfo">Team record from Kralizek</param>
    /// <param name="entryID">entry id</param>
    /// <param name="entryName">entry name</param>
    /// <param name="rosterID">roster id</param>
    /// <param name="loadID">load id</param>
    /// <param name="_charStats">List of stats to add to</param>
    protected static void ProcessArmoryCharEntry_Stats_ArenaTeams(ArenaTeam arenaTeamInfo, int entryID, string entryName, int rosterID, int loadID, ref List<GuildEntryStat> _charStats) {
      try {
        if (arenaTeamInfo != null) {
          string subject = "";
          // Sizes outside 2/3/5 are still stored, under the subject "Unknown".
          switch (arenaTeamInfo.Size) {
            case ArenaTeamSizeEnum.Two:
              subject = "Team2v2";
              break;
            case ArenaTeamSizeEnum.Three:
              subject = "Team3v3";
              break;
            case ArenaTeamSizeEnum.Five:
              subject = "Team5v5";
              break;
            default:
              subject = "Unknown";
              break;
          }

          int statTypeIndex = WGRConstants.WowStatType_Int(WarcraftStatTypes.ArenaTeams);
          // Text-only rows use -1 as the numeric value; numeric rows use an empty text.
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "TeamName", -1, arenaTeamInfo.Name));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "TeamRanking", arenaTeamInfo.Ranking, ""));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "TeamRating", arenaTeamInfo.Rating, ""));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "GamesWeek", arenaTeamInfo.GamesInWeek.Played, ""));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "WinsWeek", arenaTeamInfo.GamesInWeek.Wins, ""));
          // Display form "wins / played", e.g. 7 wins of 10 games gives "7 / 10".
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "WinsGamesWeek", -1, arenaTeamInfo.GamesInWeek.Wins.ToString() + " / " + arenaTeamInfo.GamesInWeek.Played.ToString()));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "GamesSeason", arenaTeamInfo.GamesInSeason.Played, ""));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "WinsSeason", arenaTeamInfo.GamesInSeason.Wins, ""));
          _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "WinsGamesSeason", -1, arenaTeamInfo.GamesInSeason.Wins.ToString() + " / " + arenaTeamInfo.GamesInSeason.Played.ToString()));

          if (arenaTeamInfo.Members != null) {
            foreach (ArenaMember teamMember in arenaTeamInfo.Members) {
              // The member is matched by exact name. Each matching member adds its own
              // PersonalRating row, taken from teamMember.Rank.
              if (teamMember.Name == entryName) {
                _charStats.Add(new GuildEntryStat(entryID, statTypeIndex, subject, "PersonalRating", teamMember.Rank, ""));
              }
            }//end foreach teamMember
          }//end if Members != null
        }//end if arenaTeamInfo != null 
      } catch (Exception ex) {
        // A failure part-way through is logged. Rows already added for this team stay in the list
        // and are still saved.
        WoWGuildRosterException guildException = new GuildCharEntryError(ex, loadID, rosterID, entryID, "MelviVan.WoWGuildRoster.Business.LoadArmoryRoster.ProcessArenaTeamInfo");
        guildException.WriteExceptionToDB();
      }//end catch
    }//end ProcessArmoryCharEntry_Stats_ArenaTeams
  }//end class KralizekArmoryParser
}//end namespace MelviVan.WoWGuildRoster.Business
