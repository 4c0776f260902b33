/*
 * xUnit tests run the flight revenue business layer against live data. Each test first builds an
 * accounting flight record, through AccFlightBLLTests.Link or SaveFlightInfo. It then adds service
 * lines and reads them back through the query methods. The tests check that Save updates an
 * existing line, that lines filter by kind and service, that Update rewrites a line, that deleting
 * a record removes its lines, and the error codes CheckAndDelete raises when it refuses.
 */
using System;
using System.Data;
using System.Linq;
using RevenueDAL.Revenue;
using Xunit;

namespace RevenueBLL.Tests
{
    public class ServiceLineTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own instance of
        /// this field.
        /// </summary>
        readonly AccFlightRevenueBLL lines = new AccFlightRevenueBLL();

        /// <summary>
        /// An unknown code resolves to 0, as ServicesAreFoundByKeyAndCode checks.
        /// </summary>
        internal static int ServiceId(string code)
        {
            return new ServiceBLL().GetServiceId(code);
        }

        DataRow AddLine(int accFlightId, string code)
        {
            DateTime from = AccFlightBLLTests.Day.AddHours(10);
            // Every helper line spans exactly one hour from Day plus ten hours, so its TotalMinute
            // is 60 and its currency is USD.
            return lines.Add(accFlightId, ServiceId(code), 1, "", from, from.AddHours(1), "", "", 0, 0, 0, "USD", "", "", 0, "", "tester", 1, false).Rows[0];
        }

        static int Record()
        {
            // Link returns a row whose AccFlightId column holds the new record's key.
            return (int)AccFlightBLLTests.Link("VN210", "VN211", "HAN-SGN-BKK")["AccFlightId"];
        }

        [Fact]
        public void SaveInsertsALineThenUpdatesThatLine()
        {
            int id = Record();
            int gpu = ServiceId("GPU");
            DataRow first = lines.Save(id, gpu, 1, "", "2026-12-01 10:00", "2026-12-01 11:30", "", "", 0, "", "tester", 1, false).Rows[0];
            // The same record and service are saved a second time, so the existing line is updated
            // in place rather than a second one inserted.
            DataRow second = lines.Save(id, gpu, 2, "", "2026-12-01 10:00", "2026-12-01 12:10", "", "", 0, "", "tester", 1, false).Rows[0];

            Assert.Equal(first["AccFlightRevenueId"], second["AccFlightRevenueId"]);
            AccFlightRevenueRow row = (AccFlightRevenueRow)Assert.Single(lines.GetByAccFlightId(id, Constants.SERVICE_KIND_GHLD, 0).Rows);
            Assert.Equal(2f, row.Quantity);
            // TotalMinute is derived from the text times: 10:00 to 12:10 is 130 minutes.
            Assert.Equal(130, row.TotalMinute);
            // Save takes no currency argument, yet the line reads USD, and ToTime holds the parsed
            // value of ToTimeText.
            Assert.Equal(new object[] { new DateTime(2026, 12, 1, 12, 10, 0), "2026-12-01 12:10", "USD" }, new[] { row["ToTime"], row["ToTimeText"], row["Currency"] });
        }

        [Fact]
        public void LinesAreFoundByKindAndService()
        {
            int id = Record();
            AddLine(id, "BASIC");
            AddLine(id, "GPU");
            AddLine(id, "WCH");

            // A service id of 0 means no service filter. GPU and WCH count under the GHLD kind,
            // while BASIC belongs to the BASIC kind.
            Assert.Equal(2, lines.GetByAccFlightId(id, Constants.SERVICE_KIND_GHLD, 0).Rows.Count);
            AccFlightRevenueRow row = (AccFlightRevenueRow)Assert.Single(lines.GetByAccFlightId(id, Constants.SERVICE_KIND_GHLD, ServiceId("WCH")).Rows);
            Assert.Equal(ServiceId("WCH"), row.ServiceId);
            Assert.Single(lines.GetByAccFlightId(id, Constants.SERVICE_KIND_BASIC, 0).Rows);
        }

        [Fact]
        public void UpdateRewritesALineAndDeleteByAccFlightIdRemovesTheLines()
        {
            int id = Record();
            int line = (int)AddLine(id, "GPU")["AccFlightRevenueId"];
            DateTime from = AccFlightBLLTests.Day.AddHours(8);

            // The line runs from 08:00 to 08:45, so TotalMinute comes out as 45.
            DataRow row = lines.Update(line, id, ServiceId("GPU"), 3, "day", from, from.AddMinutes(45), "08:00", "08:45", 5, 15, 1.5m, "VND", "late", "AN-7", 0, "", "tester", 2, true).Rows[0];
            Assert.Equal(new object[] { 3f, 45, 15m, "late", "AN-7", 2 }, new[] { row["Quantity"], row["TotalMinute"], row["Amount"], row["Remarks"], row["AdviceNote"], row["ServingNo"] });

            lines.DeleteByAccFlightId(id);
            Assert.Empty(lines.GetByAccFlightId(id, Constants.SERVICE_KIND_GHLD, 0).Rows);
        }

        [Fact]
        public void GetAccFlightRevenueListsTheServicesOfAKindBesideTheRecordsLines()
        {
            int id = Record();
            AddLine(id, "WCH");
            ServiceBLL services = new ServiceBLL();

            // With a final argument of 0, every GHLD service is listed by code whether or not it
            // has a line. With 1, only WCH, which has a line, is listed, carrying its 60 minutes.
            Assert.Equal(new[] { "GPU", "WCH" }, services.GetAccFlightRevenue(Constants.SERVICE_KIND_GHLD, id, 0).Rows.Cast<DataRow>().Select(r => r["ServiceCode"]));
            DataRow row = Assert.Single(services.GetAccFlightRevenue(Constants.SERVICE_KIND_GHLD, id, 1).Rows.Cast<DataRow>());
            Assert.Equal("WCH", row["ServiceCode"]);
            Assert.Equal(60, row["TotalMinute"]);
        }

        [Fact]
        public void DetailKeepsRemarksAndAdviceNoteInTheirColumns()
        {
            int line = (int)AddLine(Record(), "WCH")["AccFlightRevenueId"];
            // The detail keeps its own remarks, advice note and quantity, linked to the parent
            // line's id.
            DataRow row = new AccFlightRevenueDetailBLL().Add(line, 1, "1000", "1030", 2, "gate 5", "AN-12", "30").Rows[0];

            Assert.Equal(new object[] { line, "gate 5", "AN-12", 2 }, new[] { row["AccFlightRevenueId"], row["Remarks"], row["AdviceNote"], row["Quantity"] });
        }

        [Fact]
        public void ServicesAreFoundByKeyAndCode()
        {
            ServiceRow row = (ServiceRow)Assert.Single(new ServiceBLL().GetByKey(ServiceId("GPU")).Rows);
            Assert.Equal(Constants.SERVICE_UNIT_HOUR, row["Unit"]);
            Assert.Equal(0, ServiceId("NONE"));
        }

        [Fact]
        public void CheckAndDeleteRefusesAPrintedOrLockedRecord()
        {
            AccFlightBLL bll = new AccFlightBLL();
            // Each pair fills the two status arguments, one with a printed status and one with a
            // locked status.
            foreach (string[] statuses in new[] { new[] { Constants.STATUS_PRINTED, "OK" }, new[] { "", Constants.STATUS_LOCKED } })
            {
                int id = (int)bll.SaveFlightInfo(0, "VN210", "", AccFlightBLLTests.Day, AccFlightBLLTests.Day, "", "", "", "", "", "", "", "", "tester",
                    statuses[0], statuses[1], "", true, "SGN").Rows[0]["AccFlightId"];

                // Either status makes CheckAndDelete throw with code -1 and leaves the record in
                // place.
                Assert.Equal(-1, Assert.Throws<BLLException>(() => bll.CheckAndDelete(id)).ErrorCode);
                Assert.Single(bll.GetById(id).Rows);
            }
        }

        [Fact]
        public void CheckAndDeleteRefusesARecordWithAServiceChargeLine()
        {
            int id = Record();
            AddLine(id, "GPU");

            // A GHLD service line blocks deletion with code -2.
            Assert.Equal(-2, Assert.Throws<BLLException>(() => new AccFlightBLL().CheckAndDelete(id)).ErrorCode);
        }

        [Fact]
        public void CheckAndDeleteDeletesARecordWithOnlyABasicChargeLine()
        {
            int id = Record();
            AddLine(id, "BASIC");

            // A record with only a BASIC line is deleted, returning 1, and its BASIC lines go with
            // it.
            Assert.Equal(1, new AccFlightBLL().CheckAndDelete(id));
            Assert.Empty(new AccFlightBLL().GetById(id).Rows);
            Assert.Empty(lines.GetByAccFlightId(id, Constants.SERVICE_KIND_BASIC, 0).Rows);
        }
    }
}
