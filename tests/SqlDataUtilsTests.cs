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
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(-1));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(-1.0));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue("   "));
            Assert.Equal(DBNull.Value, SqlDataUtils.ValidateDbValue(DateTime.MinValue));
            Assert.Equal("Thrall", SqlDataUtils.ValidateDbValue(" Thrall "));
            Assert.Equal(5, SqlDataUtils.ValidateDbValue(5));
        }
    }
}
