/*
 * xUnit theories checking AdpProvider.CreateProvider lookups by key and the IsOracle and
 * IsMsAccess flags of providers created by name.
 */
using Advanced.Data.Provider;
using Xunit;

namespace DvrDesign.Tests.AdvancedDataProvider
{
    public class AdpProviderTests
    {
        [Theory]
        [InlineData("Npgsql", "Npgsql")]
        [InlineData("System.Data.SqlClient", "MsSql")]
        [InlineData("mysql.data.mysqlclient", null)]
        public void CreateProvider_FindsByNameElseByNamespace(string key, string expected)
        {
            AdpProvider provider = AdpProvider.CreateProvider(key);
            // The ?. makes expected null match both a null provider and a null Name;
            // "System.Data.SqlClient" must give the provider named "MsSql".
            Assert.Equal(expected, provider?.Name);
        }

        [Theory]
        [InlineData("OracleClient", true, false)]
        [InlineData("MsAccess", false, true)]
        [InlineData("OleDb", false, false)]
        public void IsOracle_IsMsAccess_GoByProviderName(string name, bool oracle, bool access)
        {
            AdpProvider provider = AdpProvider.CreateProvider(name);
            // provider is used without ?., so each of these names must produce a provider or the
            // test fails with NullReferenceException.
            Assert.Equal(oracle, provider.IsOracle());
            Assert.Equal(access, provider.IsMsAccess());
        }
    }
}
