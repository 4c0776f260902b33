/*
 * Runs one pass through the revenue layer against the configured database. It links an arrival and
 * a departure into a record, adds a GPU line to that record, prices the line from the record's
 * contract, stores the price, and then asks whether the carrier's invoice for the day is locked.
 * Each step feeds the next through ids: the record's AccFlightId keys the line and the contract
 * lookup, and the service id found for the code "GPU" keys both the line and the price.
 */
using System;
using System.Data;
using RevenueBLL;
using RevenueDAL.Revenue;

namespace Example
{
    /// <summary>
    /// Links the sample flights VN210 and VN211 at SGN into a record, records an hour and a half of
    /// ground power on it, prices that from VN's contract and prints the results.
    /// </summary>
    class Program
    {
        static void Main()
        {
            DateTime day = new DateTime(2026, 12, 1);
            // Set first, because SaveFlightInfo is handed Constants.BaseStation below and the
            // flights are looked up at that station.
            new Constants().SetBaseStation("SGN");
            // An id of 0 asks for a new record. The call gives null when neither flight is found,
            // and Rows[0] would then throw.
            DataRow record = new AccFlightBLL().SaveFlightInfo(0, "VN210", "VN211", day, day, "A321", "VN-A321", "HAN-SGN-BKK",
                "", "", "SCH", "PAX", "", "example", "", "OK", "", true, Constants.BaseStation).Rows[0];
            int accFlightId = (int)record["AccFlightId"];
            Console.WriteLine("Record {0}: {1} arriving {2}, {3} departing {4}, route {5}",
                accFlightId, record["ArrFlightNo"], record["STA"], record["DepFlightNo"], record["STD"], record["Route"]);

            AccFlightRevenueBLL lines = new AccFlightRevenueBLL();
            int serviceId = new ServiceBLL().GetServiceId("GPU");
            AccFlightRevenueRow line = (AccFlightRevenueRow)lines.Save(accFlightId, serviceId, 1, "", "2026-12-01 10:00", "2026-12-01 11:30",
                "", "", 0, "", "example", 1, false).Rows[0];
            int contractId = new ContractBLL().GetContractId(accFlightId);
            ServicePriceRow price = (ServicePriceRow)new ServicePriceBLL().GetPrice(accFlightId, serviceId, contractId).Rows[0];
            Console.WriteLine("Contract {0}: GPU at {1:0.00} {2} for {3}", contractId, price.Price, price.Currency, price.Capacity);

            // Works on the row through ref. UpdateAmount then stores the priced values, and the
            // row it returns replaces the local one.
            lines.GetServiceChargeInfo(ref line, contractId);
            line = (AccFlightRevenueRow)lines.UpdateAmount(line.AccFlightRevenueId, line.Rate, line.Amount, line.VAT, line.Currency, "",
                line.ServicePriceId, line.Capacity, "example").Rows[0];
            Console.WriteLine("Line {0}: GPU {1} minutes, rate {2:0.00}, amount {3:0.00}, VAT {4:0.00} {5}",
                line.AccFlightRevenueId, line.TotalMinute, line.Rate, line.Amount, line.VAT, line.Currency);

            string routeType = new ListCityBLL().GetRouteType((string)record["Route"]);
            Console.WriteLine("Route type: {0}", routeType);
            // The lookup's result of 1 is read as locked; mode 0 is passed.
            Console.WriteLine("VN's invoice for {0:yyyy-MM-dd} locked: {1}", day,
                new GHLDInvoiceBLL().CheckCarrierInvoiceIsLocked("VN", day, Constants.INVOICE_TYPE_GHLD, "SCH", routeType, 0) == 1 ? "yes" : "no");
        }
    }
}
