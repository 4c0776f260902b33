/*
 * Checks AccFlightBLL against a database seeded with sample flights on Day at SGN. It covers
 * linking flights into records, rebuilding a record from flight ids, lookups by key, numbers, ids
 * and date, the effect of the mode arguments, and the column updates. Each test makes its own
 * record through SaveFlightInfo with id 0. For that reason, the lookups assert Contains rather
 * than exact results, except the lookup by key.
 */
using System;
using System.Data;
using System.Linq;
using RevenueDAL.Revenue;
using Xunit;

namespace RevenueBLL.Tests
{
    public class AccFlightBLLTests
    {
        /// <summary>
        /// Shared with PricingTests; the seeded flights exist on this date, and the next day has
        /// none.
        /// </summary>
        internal static readonly DateTime Day = new DateTime(2026, 12, 1);

        /// <summary>
        /// Links two sample flights at SGN on Day into a new record and gives its row.
        /// </summary>
        internal static DataRow Link(string arrFlightNo, string depFlightNo, string route)
        {
            // Passes "SGN" directly instead of Constants.BaseStation, so it does not depend on
            // SetBaseStation having run.
            AccFlightDataTable dt = new AccFlightBLL().SaveFlightInfo(0, arrFlightNo, depFlightNo, Day, Day, "A321", "VN-A321", route,
                "", "", "SCH", "PAX", "", "tester", "", "OK", "", true, "SGN");
            return dt.Rows[0];
        }

        static int[] Ids(AccFlightDataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => (int)r["AccFlightId"]).ToArray();
        }

        [Fact]
        public void SaveFlightInfoLinksTheFlightsAtTheBaseStation()
        {
            new Constants().SetBaseStation("SGN");
            DataRow row = new AccFlightBLL().SaveFlightInfo(0, "VN210", "VN211", Day, Day, "A321", "VN-A321", "HAN-SGN-BKK",
                "", "", "SCH", "PAX", "", "tester", "", "OK", "", true, Constants.BaseStation).Rows[0];

            // The times and places come from the seeded flights, not from the arguments; the route
            // "HAN-SGN-BKK" is split at SGN into the arrival and departure parts.
            Assert.Equal(new object[] { "0930", "0945", "HAN-SGN", "12", "OK" }, new[] { row["STA"], row["ChockOnTime"], row["ArrRoute"], row["ArrParkingBay"], row["ArrStatus"] });
            Assert.Equal(new object[] { "1100", "1020", "SGN-BKK", "14", "6" }, new[] { row["STD"], row["CIClosedTime"], row["DepRoute"], row["DepParkingBay"], row["DepGate"] });
            Assert.NotEqual(0, row["ArrFlightId"]);
            Assert.NotEqual(0, row["DepFlightId"]);
        }

        [Fact]
        public void SaveFlightInfoGivesNullWhenNeitherFlightIsFound()
        {
            // The next day has neither flight, and the method gives null rather than an empty
            // table.
            Assert.Null(new AccFlightBLL().SaveFlightInfo(0, "VN210", "VN211", Day.AddDays(1), Day.AddDays(1), "A321", "VN-A321", "HAN-SGN-BKK",
                "", "", "SCH", "PAX", "", "tester", "", "OK", "", true, "SGN"));
        }

        [Fact]
        public void SaveFlightInfoSavesANonFlightRecordWithTheCallersChockTimes()
        {
            // With isFlight false and empty flight numbers, the record keeps the chock times
            // passed in and links no flight.
            DataRow row = new AccFlightBLL().SaveFlightInfo(0, "", "", Day, Day, "", "", "", "0800", "0900", "", "", "towing", "tester", "", "OK", "", false, "SGN").Rows[0];

            Assert.Equal(new object[] { "0800", "0900" }, new[] { row["ChockOnTime"], row["ChockOffTime"] });
            Assert.Equal(0, row["ArrFlightId"]);
            Assert.False((bool)row["IsFlight"]);
        }

        [Fact]
        public void SaveByIdsRebuildsTheRecordWithTheMergedRoute()
        {
            // Linked with an empty route, so the "HAN-SGN-BKK" asserted after Save must be merged
            // from the two flights' own routes.
            DataRow linked = Link("VN210", "VN211", "");
            DataRow row = new AccFlightBLL().Save((int)linked["AccFlightId"], (int)linked["ArrFlightId"], (int)linked["DepFlightId"], "", "", "OK", "tester", "", true).Rows[0];

            // Passing the existing id updates that record instead of making a new one.
            Assert.Equal(linked["AccFlightId"], row["AccFlightId"]);
            Assert.Equal("HAN-SGN-BKK", row["Route"]);
            Assert.Equal(new object[] { "VN210", "0945", "VN211", "1050" }, new[] { row["ArrFlightNo"], row["ChockOnTime"], row["DepFlightNo"], row["BFD"] });
        }

        [Fact]
        public void SaveByIdsSavesASideWithNoFlightAsBlank()
        {
            DataRow linked = Link("SQ180", "", "");
            // A departure id of 0 leaves that side blank: no flight number, NULL_DATE as the date,
            // and only the arrival's route "SIN-SGN".
            DataRow row = new AccFlightBLL().Save(0, (int)linked["ArrFlightId"], 0, "", "", "OK", "tester", "", true).Rows[0];

            Assert.Equal("SIN-SGN", row["Route"]);
            Assert.Equal("", row["DepFlightNo"]);
            Assert.Equal(Constants.NULL_DATE, row["DepFlightDate"]);
        }

        [Fact]
        public void RecordsAreFoundByKeyNumbersIdsAndDate()
        {
            AccFlightBLL bll = new AccFlightBLL();
            DataRow row = Link("SQ180", "SQ181", "SIN-SGN-SIN");
            int id = (int)row["AccFlightId"];
            int arrId = (int)row["ArrFlightId"];
            int depId = (int)row["DepFlightId"];

            Assert.Equal(new[] { id }, Ids(bll.GetById(id)));
            Assert.Contains(id, Ids(bll.GetByDetail("SQ180", Day, "SQ181", Day, "")));
            Assert.Contains(id, Ids(bll.GetByDetail(arrId, depId, "", 0)));
            Assert.Contains(id, Ids(bll.GetFlightsLinked(Day, "SGN", 1)));
            Assert.Empty(Ids(bll.GetFlightsLinked(Day, "HAN", 0)));
        }

        [Fact]
        public void ModesNarrowTheRecordsFound()
        {
            AccFlightBLL bll = new AccFlightBLL();
            DataRow row = Link("VN210", "", "");
            int id = (int)row["AccFlightId"];

            // This record has no departure. With mode 1 it is found even though the departure id
            // passed, 4, is not its own; with mode 0 it is not found. The date lookup lists it
            // only in mode 0.
            Assert.Contains(id, Ids(bll.GetByDetail((int)row["ArrFlightId"], 4, "", 1)));
            Assert.DoesNotContain(id, Ids(bll.GetByDetail((int)row["ArrFlightId"], 4, "", 0)));
            Assert.Contains(id, Ids(bll.GetFlightsLinked(Day, "SGN", 0)));
            Assert.DoesNotContain(id, Ids(bll.GetFlightsLinked(Day, "SGN", 1)));
        }

        [Fact]
        public void UpdatesWriteTheirColumns()
        {
            AccFlightBLL bll = new AccFlightBLL();
            int id = (int)Link("VN210", "VN211", "HAN-SGN-BKK")["AccFlightId"];
            DateTime pushedBack = Day.AddHours(11.25);

            // Chock times are stored as "HHmm" text, so 10:05 becomes "1005", while the
            // pushed-back time stays a DateTime; the towed time is not checked.
            bll.UpdateChockPushTowTime(Day.AddHours(10).AddMinutes(5), Day.AddHours(11), pushedBack, Day.AddHours(12), id);
            bll.UpdateExtraServiceStatus(id, "Done");
            // The row returned by the last update already carries the two earlier updates, so each
            // update returns the whole record.
            DataRow row = bll.UpdateParkingBay(id, "20", "21").Rows[0];

            Assert.Equal(new object[] { "1005", "1100", pushedBack, "Done", "20", "21" },
                new[] { row["ChockOnTime"], row["ChockOffTime"], row["PushedBackTime"], row["ExtraServiceStatus"], row["ArrParkingBay"], row["DepParkingBay"] });
        }
    }
}
