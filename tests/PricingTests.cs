/*
 * Checks pricing end to end. A record is linked, a line is saved for a service code, its contract
 * and price are looked up, and the line is priced; one test also stores it through UpdateAmount.
 * The seeded contract prices GPU per aircraft type, with an any-type fallback, in blocks of 60
 * minutes with 10 % VAT.
 */
using System;
using System.Data;
using System.Linq;
using RevenueDAL.Revenue;
using Xunit;

namespace RevenueBLL.Tests
{
    public class PricingTests
    {
        static readonly DateTime Day = AccFlightBLLTests.Day;
        readonly AccFlightRevenueBLL lines = new AccFlightRevenueBLL();

        static int Record(string arrFlightNo, string acType)
        {
            // No route or registration is given; only the aircraft type, which chooses the price.
            return (int)new AccFlightBLL().SaveFlightInfo(0, arrFlightNo, "VN211", Day, Day, acType, "", "", "", "", "SCH", "PAX", "", "tester", "", "OK", "", true, "SGN")
                .Rows[0]["AccFlightId"];
        }

        AccFlightRevenueRow PricedLine(int accFlightId, string code, string toTime)
        {
            int contractId = new ContractBLL().GetContractId(accFlightId);
            // Every line starts at 10:00 on Day, so toTime sets the duration that is priced.
            AccFlightRevenueRow row = (AccFlightRevenueRow)lines.Save(accFlightId, ServiceLineTests.ServiceId(code), 1, "", "2026-12-01 10:00", toTime, "", "", 0, "", "tester", 1, false).Rows[0];
            // GetServiceChargeInfo needs the contract id looked up beforehand, and it prices the
            // row through ref.
            lines.GetServiceChargeInfo(ref row, contractId);
            return row;
        }

        [Fact]
        public void ALineIsPricedFromTheContractAndStored()
        {
            int id = Record("VN210", "A321");
            ServicePriceRow price = (ServicePriceRow)new ServicePriceBLL().GetPrice(id, ServiceLineTests.ServiceId("GPU"), new ContractBLL().GetContractId(id)).Rows[0];
            AccFlightRevenueRow row = PricedLine(id, "GPU", "2026-12-01 12:10");
            DataRow stored = lines.UpdateAmount(row.AccFlightRevenueId, row.Rate, row.Amount, row.VAT, row.Currency, "priced", row.ServicePriceId, row.Capacity, "tester").Rows[0];

            Assert.Equal(new object[] { 50m, "A321" }, new object[] { price.Price, price.Capacity });
            // 1 × 50, and two further blocks of 60 minutes begun at 40 each; VAT 10 %.
            Assert.Equal(new object[] { 50m, 130m, 13m, price.ServicePriceId, "A321", "priced" },
                new[] { stored["Rate"], stored["Amount"], stored["VAT"], stored["ServicePriceId"], stored["Capacity"], stored["Remarks"] });
        }

        [Fact]
        public void AnotherAircraftTypeTakesTheAnyTypePriceWithNoFurtherBlockInTheFirst()
        {
            // A330 has no price of its own, so the any-type price with capacity '' applies. 10:00
            // to 11:00 is 60 minutes, inside the first block, so the amount is 1 × 45 with VAT
            // 4.5.
            AccFlightRevenueRow row = PricedLine(Record("VN210", "A330"), "GPU", "2026-12-01 11:00");

            Assert.Equal(new object[] { 45m, "", 45m, 4.5m }, new object[] { row.Rate, row.Capacity, row.Amount, row.VAT });
        }

        [Fact]
        public void NoTermsAreReportedToTheCaller()
        {
            int id = Record("VN210", "A321");
            DateTime from = Day.AddHours(10);
            // BASIC has no terms in the contract, so the line is added directly with its own
            // figures, only so that it exists to be priced.
            AccFlightRevenueRow row = (AccFlightRevenueRow)lines.Add(id, ServiceLineTests.ServiceId("BASIC"), 1, "", from, from, "", "", 0, 7, 0.7m, "USD", "", "", 0, "", "tester", 1, false).Rows[0];

            Assert.Throws<BLLException>(() => lines.GetServiceChargeInfo(ref row, new ContractBLL().GetContractId(id)));
        }

        [Fact]
        public void ADepartureOnlyRecordFindsItsContract()
        {
            // The arrival number is empty, so the contract must be found from the departure VN211;
            // WCH for 30 minutes costs 10.
            int id = Record("", "A321");

            Assert.NotEqual(0, new ContractBLL().GetContractId(id));
            Assert.Equal(10m, PricedLine(id, "WCH", "2026-12-01 10:30").Amount);
        }

        [Fact]
        public void ContractsAndTermsAreFoundByCarrierAndFlight()
        {
            ContractBLL contracts = new ContractBLL();
            int contractId = ((ContractRow)Assert.Single(contracts.GetByCarrier("VN", Day).Rows)).ContractID;

            // The contract holds only for a span of dates, so a later date finds none, and SQ has
            // no contract.
            Assert.Empty(contracts.GetByCarrier("VN", new DateTime(2027, 1, 1)).Rows);
            Assert.Empty(contracts.GetByCarrier("SQ", Day).Rows);
            Assert.Equal(contractId, ((ContractRow)Assert.Single(contracts.GetByFlight(Record("VN210", "A321")).Rows)).ContractID);
            DataRow terms = Assert.Single(new ContractServiceBLL().GetByDetail(contractId, ServiceLineTests.ServiceId("GPU")).Rows.Cast<DataRow>());
            // The terms carry the block length in minutes and the VAT rate, 60 and 10, which drive
            // the block and VAT arithmetic checked above.
            Assert.Equal(new object[] { 60, 10m }, new[] { terms["BlockMinute"], terms["VAT"] });
        }
    }
}
