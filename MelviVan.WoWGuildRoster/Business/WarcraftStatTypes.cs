/*
 * Declares the set of categories a stat can belong to, numbered implicitly from zero in
 * declaration order.
 */
namespace MelviVan.WoWGuildRoster.Business
{
    public enum WarcraftStatTypes
    {
        /// <summary>
        /// Being first, Unknown equals zero, so an unassigned field of this enum reads as Unknown.
        /// </summary>
        Unknown,
        Reputation,
        Ability,
        ProfessionSkill,
        SecondarySkill,
        CraftingSkill,
        ArmorSkill,
        WeaponSkill,
        Languages,
        Resistances,
        DefenseSkill,
        MeleeSkill,
        RangedSkill,
        SpellSkill,
        GuildInfo,
        ArenaTeamInfo,
        BaseCharStats
    }
}
