/*
 * Exposes guild roster queries as web methods that client script can call, returning either
 * autocomplete string arrays or pages of roster entries as GuildEntry_WS lists. Each list method
 * fetches the full filtered list from GuildRosterController or DnnGuildRosterController. It then
 * hands that list to one of two ExtractSubsetOfCharEntries overloads, which cut out a 1-based page
 * of count items. Most list methods have a matching count method taking the same filter arguments,
 * so a caller can get the total first and then request pages by start and count. The class has no
 * fields, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using MelviVan.WoWGuildRoster.Business;

namespace MelviVan.WoWGuildRoster.UI.DNN
{
    /// <summary>
    /// ScriptService lets client script call the methods below, and the ScriptMethod attributes
    /// with ResponseFormat.Json make those methods answer in JSON.
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.None)]
    [ScriptService]
    public class IXNELIO_WGR_Services : System.Web.Services.WebService
    {
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }


        /// <summary>
        /// Returns the Value of up to count matching DNN users. contextKey carries the portal ID as
        /// text, and any failure while parsing or looking up yields an empty array rather than an
        /// error.
        /// </summary>
        [WebMethod()]
        [ScriptMethod()]
        public string[] GetCompletionList_DnnAccounts(string prefixText, int count, string contextKey)
        {
            // A count of 0 falls back to 10. The same count is passed to the controller and caps
            // the copy loop again.
            if (count == 0)
                count = 10;

            List<string> items = new List<string>();
            List<DropDownVal> dnnUsers = null;

            try
            {
                int dnnPortalID = -1;
                // TryParse sets dnnPortalID to 0 when contextKey is null or not a number, so the
                // -1 default never reaches the controller.
                int.TryParse(contextKey, out dnnPortalID);

                dnnUsers = DnnGuildRosterController.GetDropDown_DnnUsers(dnnPortalID, prefixText, count);
            }
            catch
            {
                //Do nothing.

            }

            // The null check covers a thrown exception, which leaves dnnUsers null. The count
            // bound still holds if the controller returns more rows than were asked for.
            for (int i = 0; dnnUsers != null && i < count && i < dnnUsers.Count; i++)
            {
                items.Add(dnnUsers[i].Value);
            }

            return items.ToArray();
        }

        /// <summary>
        /// Same pattern as the accounts list, but contextKey is read as a module ID and main
        /// characters are looked up instead of users.
        /// </summary>
        [WebMethod()]
        [ScriptMethod()]
        public string[] GetCompletionList_DnnMains(string prefixText, int count, string contextKey)
        {
            if (count == 0)
                count = 10;

            List<string> items = new List<string>();
            List<DropDownVal> charEntries = null;

            try
            {
                int dnnModuleID = -1;
                // As above, a non-numeric contextKey becomes 0 here.
                int.TryParse(contextKey, out dnnModuleID);

                charEntries = DnnGuildRosterController.GetDropDowns_MainChars(dnnModuleID, prefixText, count);
            }
            catch
            {
                //Do nothing.

            }

            for (int i = 0; charEntries != null && i < count && i < charEntries.Count; i++)
            {
                items.Add(charEntries[i].Value);
            }

            return items.ToArray();
        }

        /// <summary>
        /// Returns at most the first ten alts of the given main, because start 1 and count 10 are
        /// fixed. No count method pairs with this list.
        /// </summary>
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByMain(int mainCharID)
        {
            List<GuildEntry> guildEntries = GuildRosterController.GetCharEntries_Alts(mainCharID);

            return ExtractSubsetOfCharEntries(ref guildEntries, 1, 10);
        }


        /// <summary>
        /// Pages through entries of one class. Pair it with GetCharEntriesCount_DNN_ByClass, using
        /// the same filter, to know how many pages exist.
        /// </summary>
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByClass(int dnnModule, int dnnPortal, string className, int start, int count, bool mainsOnly)
        {
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByClass(dnnModule, dnnPortal, className, mainsOnly);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }

        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public int GetCharEntriesCount_DNN_ByClass(int dnnModule, int dnnPortal, string className, bool mainsOnly)
        {
            return DnnGuildRosterController.GetCharEntriesByClass_Count(dnnModule, dnnPortal, className, mainsOnly);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByLevelAll(int dnnModule, int dnnPortal, int start, int count, bool mainsOnly)
        {
            // 1000 and 0 fill the maxLevel and minLevel positions in the order
            // GetCharEntries_DNN_ByLevelRange uses, so this spans levels 0 to 1000.
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByLevel(dnnModule, dnnPortal, 1000, 0, mainsOnly);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }

        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public int GetCharEntriesCount_DNN_ByLevelAll(int dnnModule, int dnnPortal, bool mainsOnly)
        {
            // Uses the same 1000 and 0 bounds as the list method, so the total matches its pages.
            return DnnGuildRosterController.GetCharEntriesByLevel_Count(dnnModule, dnnPortal, 1000, 0, mainsOnly);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByLevelRange(int dnnModule, int dnnPortal, int start, int count, int minLevel, int maxLevel, bool mainsOnly)
        {
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByLevel(dnnModule, dnnPortal, maxLevel, minLevel, mainsOnly);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByLevelRange_AlphaSort(int dnnModule, int dnnPortal, int start, int count, int minLevel, int maxLevel, bool mainsOnly)
        {
            // Identical to the range call except for the trailing false argument passed to the
            // controller. GetCharEntriesCount_DNN_ByLevelRange gives the total for the same
            // filter.
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByLevel(dnnModule, dnnPortal, maxLevel, minLevel, mainsOnly, false);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }


        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public int GetCharEntriesCount_DNN_ByLevelRange(int dnnModule, int dnnPortal, int minLevel, int maxLevel, bool mainsOnly)
        {
            return DnnGuildRosterController.GetCharEntriesByLevel_Count(dnnModule, dnnPortal, maxLevel, minLevel, mainsOnly);
        }


        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByProf(int dnnModule, int dnnPortal, string profName, int start, int count, bool mainsOnly)
        {
            // Profession results arrive as QuickStatListItem rows, so the QuickStatListItem
            // overload of the pager converts them.
            List<QuickStatListItem> charEntryStats = DnnGuildRosterController.GetEntryStatsLIs_ByProfession(dnnModule, dnnPortal, profName, mainsOnly);

            return ExtractSubsetOfCharEntries(ref charEntryStats, start, count);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public int GetCharEntriesCount_DNN_ByProf(int dnnModule, int dnnPortal, string profName, bool mainsOnly)
        {
            return DnnGuildRosterController.GetEntryStatsLIs_ByProfession_Count(dnnModule, dnnPortal, profName, mainsOnly);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByRep(int dnnModule, int dnnPortal, string repName, int start, int count, bool mainsOnly)
        {
            List<QuickStatListItem> charEntryStats = DnnGuildRosterController.GetEntryStatsLIs_ByStatEntryAndType(dnnModule, dnnPortal, repName, WarcraftStatTypes.Reputation, mainsOnly);

            return ExtractSubsetOfCharEntries(ref charEntryStats, start, count);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public int GetCharEntriesCount_DNN_ByRep(int dnnModule, int dnnPortal, string repName, bool mainsOnly)
        {
            // Unlike the other count methods, this loads the full reputation list and returns its
            // length, so it costs as much as fetching the list itself.
            List<QuickStatListItem> charEntryStats = DnnGuildRosterController.GetEntryStatsLIs_ByStatEntryAndType(dnnModule, dnnPortal, repName, WarcraftStatTypes.Reputation, mainsOnly);

            return charEntryStats.Count;
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByGRank(int dnnModule, int dnnPortal, int guildRank, int start, int count, bool mainsOnly)
        {
            // Filters to one guild rank, using the four-argument controller overload. The range
            // variants take a min and max rank instead.
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByGuildRank(dnnModule, dnnPortal, guildRank, mainsOnly);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }

        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public int GetCharEntriesCount_DNN_ByGRank(int dnnModule, int dnnPortal, int guildRank, bool mainsOnly)
        {
            return DnnGuildRosterController.GetCharEntriesByGuildRank_Count(dnnModule, dnnPortal, guildRank, mainsOnly);
        }


        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByGRankAll(int dnnModule, int dnnPortal, int start, int count, bool mainsOnly)
        {
            // 0 and 100 fill the min and max rank positions used by
            // GetCharEntries_DNN_ByGRankRange, covering ranks 0 to 100.
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByGuildRank(dnnModule, dnnPortal, 0, 100, mainsOnly);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }

        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public int GetCharEntriesCount_DNN_ByGRankAll(int dnnModule, int dnnPortal, bool mainsOnly)
        {
            // Uses the same 0 to 100 rank span as the list method, so the count agrees with its
            // pages.
            return DnnGuildRosterController.GetCharEntriesByGuildRank_Count(dnnModule, dnnPortal, 0, 100, mainsOnly);
        }


        [WebMethod()]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public List<GuildEntry_WS> GetCharEntries_DNN_ByGRankRange(int dnnModule, int dnnPortal, int start, int count, int minGRank, int maxGRank, bool mainsOnly)
        {
            List<GuildEntry> guildEntries = DnnGuildRosterController.GetCharEntriesByGuildRank(dnnModule, dnnPortal, minGRank, maxGRank, mainsOnly);

            return ExtractSubsetOfCharEntries(ref guildEntries, start, count);
        }


        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        [WebMethod()]
        public int GetCharEntriesCount_DNN_ByGRankRange(int dnnModule, int dnnPortal, int minGRank, int maxGRank, bool mainsOnly)
        {
            return DnnGuildRosterController.GetCharEntriesByGuildRank_Count(dnnModule, dnnPortal, minGRank, maxGRank, mainsOnly);
        }


        /// <summary>
        /// Copies a 1-based page of count entries into new GuildEntry_WS objects. Example: with 25
        /// entries, start 21 and count 10, the loop runs i from 0 to 4 because i must stay at or
        /// below 25-21. It reads indices 20 to 24, so 5 items come back. A start past the end makes
        /// the bound negative and returns an empty list, a negative count also returns empty, and a
        /// null list throws.
        /// </summary>
        private List<GuildEntry_WS> ExtractSubsetOfCharEntries(ref List<GuildEntry> allCharEntries, int start, int count)
        {
            // 0 is read as the default page size of 10, matching the completion methods.
            if (count == 0)
                count = 10;

            List<GuildEntry_WS> charEntries = new List<GuildEntry_WS>();

            for (int i = 0; i < count && i <= allCharEntries.Count - start; i++)
            {
                // The first test repeats the loop bound, and the second skips positions before the
                // first entry. With start 0, i=0 is skipped while i still runs to count-1, so
                // indices 0 to count-2 come back: count-1 entries.
                if (i <= allCharEntries.Count - start && i + start > 0)
                {
                    charEntries.Add(new GuildEntry_WS(allCharEntries[i + start - 1]));
                }
            }

            return charEntries;
        }

        /// <summary>
        /// Same paging as the GuildEntry overload, applied to QuickStatListItem rows, each
        /// converted through its own GuildEntry_WS constructor.
        /// </summary>
        private List<GuildEntry_WS> ExtractSubsetOfCharEntries(ref List<QuickStatListItem> allCharEntries, int start, int count)
        {
            if (count == 0)
                count = 10;

            List<GuildEntry_WS> charEntries = new List<GuildEntry_WS>();

            for (int i = 0; i < count && i <= allCharEntries.Count - start; i++)
            {
                // Same bounds as the other overload, so the start-0 and past-the-end cases trace
                // out identically here.
                if (i <= allCharEntries.Count - start && i + start > 0)
                {
                    charEntries.Add(new GuildEntry_WS(allCharEntries[i + start - 1]));
                }
            }

            return charEntries;
        }
    }

}
