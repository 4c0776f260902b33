/*
 * Checks the carrier-invoice lock lookup and the route-type lookup against seeded data. In that
 * data, one locked invoice for the carrier covers the middle date used here, but neither the
 * earlier nor the later one.
 */
using System;
using Xunit;

namespace RevenueBLL.Tests
{
    public class InvoiceAndRouteTests
    {
        readonly GHLDInvoiceBLL invoices = new GHLDInvoiceBLL();

        int IsLocked(DateTime date, string routeType, int mode)
        {
            return invoices.CheckCarrierInvoiceIsLocked("VN", date, Constants.INVOICE_TYPE_GHLD, "SCH", routeType, mode);
        }

        [Fact]
        public void ALockedInvoiceCoveringTheDateLocksTheCarrier()
        {
            Assert.Equal(1, IsLocked(new DateTime(2026, 11, 15), Constants.ROUTE_TYPE_DOMESTIC, 1));
        }

        [Fact]
        public void OnlyALockedInvoiceOfTheDateAndInModeOneOfTheRouteTypeLocks()
        {
            Assert.Equal(0, IsLocked(new DateTime(2026, 10, 31), Constants.ROUTE_TYPE_DOMESTIC, 0));
            Assert.Equal(0, IsLocked(new DateTime(2026, 12, 1), Constants.ROUTE_TYPE_DOMESTIC, 0));
            // The route types differ: in mode 1 an international query is unlocked and in mode 0
            // it is locked, while ALL in mode 1 is locked.
            Assert.Equal(0, IsLocked(new DateTime(2026, 11, 15), Constants.ROUTE_TYPE_INTERNATIONAL, 1));
            Assert.Equal(1, IsLocked(new DateTime(2026, 11, 15), Constants.ROUTE_TYPE_INTERNATIONAL, 0));
            Assert.Equal(1, IsLocked(new DateTime(2026, 11, 15), Constants.ROUTE_TYPE_ALL, 1));
        }

        [Fact]
        public void ARouteWithAnInternationalCityIsInternational()
        {
            Assert.Equal(Constants.ROUTE_TYPE_INTERNATIONAL, new ListCityBLL().GetRouteType("HAN-SGN-BKK"));
        }

        [Fact]
        public void ADomesticRouteIsDomesticAndAnUnknownOneHasNoType()
        {
            Assert.Equal(Constants.ROUTE_TYPE_DOMESTIC, new ListCityBLL().GetRouteType("HAN-SGN"));
            // An unknown route finds no route-type row, and GetRouteType throws
            // IndexOutOfRangeException instead of returning an empty type.
            Assert.ThrowsAny<IndexOutOfRangeException>(() => new ListCityBLL().GetRouteType("XXX-YYY"));
        }
    }
}
