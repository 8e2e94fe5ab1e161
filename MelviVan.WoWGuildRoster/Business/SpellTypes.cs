/*
 * Lists spell schools numbered 0 to 6, with -1 for an unset value.
 */
namespace MelviVan.WoWGuildRoster.Business
{
    public enum SpellTypes
    {
        /// <summary>
        /// Negative, so it sits outside the 0 to 6 range of real schools.
        /// </summary>
        Uninitialized   = -1,
        Arcane          = 0,
        Fire            = 1,
        Frost           = 2,
        Healing         = 3,
        Holy            = 4,
        Nature          = 5,
        Shadow          = 6
    }

}
