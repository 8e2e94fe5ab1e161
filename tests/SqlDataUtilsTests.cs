/*
 * Checks both directions of SqlDataUtils' conversion without a database. Values bound for the
 * database become DBNull when they hold a sentinel. Values read back turn DBNull into a sentinel
 * or fallback. Real values pass through, and strings are parsed.
 */
using System;
using MelviVan.Common;
using Xunit;

namespace MelviVan.WoWGuildRoster.Tests
{
    public class SqlDataUtilsTests
    {
        [Fact]
        public void ValidateDbValue_TurnsSentinelsIntoNull()
        {
            // The sentinels shown are -1 as int or double, a blank string, and the three DateTime
            // values below. A non-blank string comes back trimmed.
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(-1));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(-1.0));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue("   "));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(DateTime.MinValue));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(DateTime.MaxValue));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(new DateTime(1753, 1, 1)));
            Assert.Equal("Thrall", SqlDataUtils.ValidateDbValue(" Thrall "));
            Assert.Equal(5, SqlDataUtils.ValidateDbValue(5));
        }

        [Fact]
        public void RetrieveDb_TurnsNullIntoSentinels()
        {
            // On DBNull each reader returns its default: the given fallback, an empty string,
            // DateTime.MinValue, or -1 for the int and decimal readers.
            Assert.Equal("fallback", SqlDataUtils.RetrieveDbValue(DBNull.Value, "fallback"));
            Assert.Equal("", SqlDataUtils.RetrieveDbString(DBNull.Value));
            Assert.Equal(DateTime.MinValue, SqlDataUtils.RetrieveDbDate(DBNull.Value));
            Assert.Equal(-1, SqlDataUtils.RetrieveDbInt(DBNull.Value));
            Assert.Equal(-1.0, SqlDataUtils.RetrieveDbDec(DBNull.Value));
        }

        [Fact]
        public void RetrieveDb_ReadsValuesAndStrings()
        {
            var date = new DateTime(2008, 5, 17, 10, 30, 0);
            Assert.Equal(7, SqlDataUtils.RetrieveDbValue(7, 0));
            Assert.Equal("42", SqlDataUtils.RetrieveDbString(42));
            Assert.Equal(date, SqlDataUtils.RetrieveDbDate(date));
            // The date reader also parses text, and the int and decimal readers do too.
            Assert.Equal(date, SqlDataUtils.RetrieveDbDate("2008-05-17 10:30:00"));
            Assert.Equal(70, SqlDataUtils.RetrieveDbInt(70));
            Assert.Equal(12, SqlDataUtils.RetrieveDbInt("12"));
            Assert.Equal(2.5, SqlDataUtils.RetrieveDbDec(2.5));
            Assert.Equal(2.5, SqlDataUtils.RetrieveDbDec(2.5m));
            Assert.Equal(2.5, SqlDataUtils.RetrieveDbDec("2.5"));
            // Text that does not parse as a number gives the same -1 as DBNull, without throwing.
            Assert.Equal(-1.0, SqlDataUtils.RetrieveDbDec("n/a"));
        }
    }
}
