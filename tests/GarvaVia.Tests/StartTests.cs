/*
 * Checks that the search page lists the two links seeded in the API, in order.
 */
using Xunit;

namespace GarvaVia.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void TheSearchPageListsTheUsefulLinksFromTheApi()
        {
            WaitForScreen<PublicViews.searchPage>();
            WaitFor(() => Rows("LinksList").Length == 2, "the seeded links");
            Assert.Equal(new[] { "Consumer Protection", "Warranty Rules" }, Rows("LinksList"));
        }
    }
}
