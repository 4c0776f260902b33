/*
 * Turns method calls into calls of database functions through Npgsql. For each call, the base
 * class builds a command on a fresh connection. It then either fills a new typed table from the
 * result or returns the first value. Each derived adapter only fixes a function name and passes
 * its arguments through. No state is kept between calls, so an adapter holds no open connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using Npgsql;
using RevenueDAL.Revenue;

// Each adapter method calls the database function named after its adapter and method, its values
// passed as parameters; a method that takes many values takes them in the order of the function's.
namespace RevenueDAL.RevenueTableAdapters
{
    /// <summary>
    /// Calls functions of the database named by the connection string "Revenue".
    /// </summary>
    public class FunctionTableAdapter
    {
        private static NpgsqlCommand Command(string function, object[] values)
        {
            // If the "Revenue" entry is missing from the configuration, the indexer gives null and
            // this line throws NullReferenceException.
            NpgsqlCommand command = new NpgsqlCommand("select * from " + function + "(" + string.Join(", ", values.Select((v, i) => "@p" + i)) + ")",
                new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Revenue"].ConnectionString));
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            return command;
        }

        /// <summary>
        /// The new() constraint lets Fill create the typed table itself, so its NewRowFromBuilder
        /// override applies to every filled row.
        /// </summary>
        protected static T Fill<T>(string function, params object[] values) where T : DataTable, new()
        {
            T table = new T();
            // The data adapter opens the closed connection for the fill and closes it again. The
            // using blocks then dispose of the command and the connection, even when the fill
            // throws.
            using (NpgsqlCommand command = Command(function, values))
            using (command.Connection)
                new NpgsqlDataAdapter(command).Fill(table);
            // When nothing matches, the table is empty, so a caller that reads Rows[0] throws.
            return table;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the function returns no rows;
        /// the delete methods call it and ignore the result.
        /// </summary>
        protected static object Scalar(string function, params object[] values)
        {
            using (NpgsqlCommand command = Command(function, values))
            using (command.Connection)
            {
                // Unlike a fill, ExecuteScalar needs the connection opened here.
                command.Connection.Open();
                return command.ExecuteScalar();
            }
        }
    }

    /// <summary>
    /// Methods that return a table give back the records the function returns; the update tests
    /// read that as the whole record after the change.
    /// </summary>
    public class AccFlightTableAdapter : FunctionTableAdapter
    {
        public AccFlightDataTable GetByKey(int accFlightId) { return Fill<AccFlightDataTable>("accflight_getbykey", accFlightId); }
        public AccFlightDataTable GetByDetail(string arrFlightNo, DateTime arrFlightDate, string depFlightNo, DateTime depFlightDate, string usedFor) { return Fill<AccFlightDataTable>("accflight_getbydetail", arrFlightNo, arrFlightDate, depFlightNo, depFlightDate, usedFor); }
        public AccFlightDataTable GetByDetailId(int arrFlightId, int depFlightId, string usedFor, int mode) { return Fill<AccFlightDataTable>("accflight_getbydetailid", arrFlightId, depFlightId, usedFor, mode); }
        public AccFlightDataTable GetFlightsLinked(DateTime date, string baseStation, int mode) { return Fill<AccFlightDataTable>("accflight_getflightslinked", date, baseStation, mode); }
        /// <summary>
        /// The array is forwarded as the whole argument list, so the caller's values must already
        /// be in the function's parameter order.
        /// </summary>
        public AccFlightDataTable Save(params object[] values) { return Fill<AccFlightDataTable>("accflight_save", values); }
        public AccFlightDataTable UpdateChockPushTowTime(DateTime chockOn, DateTime chockOff, DateTime pushedBackTime, DateTime towedTime, int accFlightId) { return Fill<AccFlightDataTable>("accflight_updatechockpushtowtime", chockOn, chockOff, pushedBackTime, towedTime, accFlightId); }
        public AccFlightDataTable UpdateExtraServiceStatus(int accFlightId, string extraServiceStatus) { return Fill<AccFlightDataTable>("accflight_updateextraservicestatus", accFlightId, extraServiceStatus); }
        public AccFlightDataTable UpdateParkingBay(int accFlightId, string arrParkingBay, string depParkingBay) { return Fill<AccFlightDataTable>("accflight_updateparkingbay", accFlightId, arrParkingBay, depParkingBay); }
        /// <summary>
        /// The function's result is discarded, so the caller is not told whether a record was
        /// deleted.
        /// </summary>
        public void DeleteAccFlight(int accFlightId) { Scalar("accflight_deleteaccflight", accFlightId); }
    }

    public class AccFlightRevenueTableAdapter : FunctionTableAdapter
    {
        public AccFlightRevenueDataTable GetByAccFlightId(int accFlightId, string serviceKind, string serviceId) { return Fill<AccFlightRevenueDataTable>("accflightrevenue_getbyaccflightid", accFlightId, serviceKind, serviceId); }
        public AccFlightRevenueDataTable GetByDetail(int accFlightId, int serviceId, int servingNo) { return Fill<AccFlightRevenueDataTable>("accflightrevenue_getbydetail", accFlightId, serviceId, servingNo); }
        public AccFlightRevenueDataTable AddNew(params object[] values) { return Fill<AccFlightRevenueDataTable>("accflightrevenue_addnew", values); }
        public AccFlightRevenueDataTable UpdateAccFlightRevenue(params object[] values) { return Fill<AccFlightRevenueDataTable>("accflightrevenue_updateaccflightrevenue", values); }
        public AccFlightRevenueDataTable UpdateAmount(params object[] values) { return Fill<AccFlightRevenueDataTable>("accflightrevenue_updateamount", values); }
        public void DeleteByAccFlightId(int accFlightId) { Scalar("accflightrevenue_deletebyaccflightid", accFlightId); }

        /// <summary>
        /// Gives back the amount and VAT, each null when the contract has no terms for the service.
        /// </summary>
        public void CalculateExtraServiceCharge(int accFlightId, int contractId, int serviceId, float quantity, int totalMinute, decimal rate, decimal secondBlockCharge, ref decimal? amount, ref decimal? vat)
        {
            // Rows[0] throws IndexOutOfRangeException when the function returns no row.
            DataRow row = Fill<DataTable>("accflightrevenue_calculateextraservicecharge", accFlightId, contractId, serviceId, quantity, totalMinute, rate, secondBlockCharge).Rows[0];
            // The as-cast turns DBNull, or any value that is not decimal, into null instead of
            // throwing; this is how missing terms reach the caller as null.
            amount = row["Amount"] as decimal?;
            vat = row["VAT"] as decimal?;
        }
    }

    public class AccFlightRevenueDetailTableAdapter : FunctionTableAdapter
    {
        public AccFlightRevenueDetailDataTable AddNew(params object[] values) { return Fill<AccFlightRevenueDetailDataTable>("accflightrevenuedetail_addnew", values); }
    }

    public class ContractTableAdapter : FunctionTableAdapter
    {
        public ContractDataTable GetByCarrier(string carrier, DateTime date) { return Fill<ContractDataTable>("contract_getbycarrier", carrier, date); }
    }

    public class ContractServiceTableAdapter : FunctionTableAdapter
    {
        public ContractServiceDataTable GetByDetail(int contractId, int serviceId) { return Fill<ContractServiceDataTable>("contractservice_getbydetail", contractId, serviceId); }
    }

    public class GHLDInvoiceTableAdapter : FunctionTableAdapter
    {
        /// <summary>
        /// Returns the raw scalar; the tests compare GHLDInvoiceBLL's result for this check with 0
        /// and 1.
        /// </summary>
        public object CheckCarrierInvoiceIsLocked(string carrier, DateTime date, string invoiceType, string flightType, string routeType, int mode) { return Scalar("ghldinvoice_checkcarrierinvoiceislocked", carrier, date, invoiceType, flightType, routeType, mode); }
    }

    public class Sel_ListCityRouteTypeTableAdapter : FunctionTableAdapter
    {
        public Sel_ListCityRouteTypeDataTable GetData(string route) { return Fill<Sel_ListCityRouteTypeDataTable>("sel_listcityroutetype", route); }
    }

    public class ServiceTableAdapter : FunctionTableAdapter
    {
        public ServiceDataTable GetByKey(int serviceId) { return Fill<ServiceDataTable>("service_getbykey", serviceId); }
        public ServiceDataTable GetByServiceCode(string serviceCode) { return Fill<ServiceDataTable>("service_getbyservicecode", serviceCode); }
    }

    public class Sel_ServiceAndAccFlightRevenueTableAdapter : FunctionTableAdapter
    {
        public Sel_ServiceAndAccFlightRevenueDataTable GetData(string kind, int accFlightId, int mode) { return Fill<Sel_ServiceAndAccFlightRevenueDataTable>("sel_serviceandaccflightrevenue", kind, accFlightId, mode); }
    }

    public class ServicePriceTableAdapter : FunctionTableAdapter
    {
        /// <summary>
        /// The price depends on the record as well as on the service and contract. The pricing
        /// tests get a price for A321, and for A330 the any-type price with capacity ''.
        /// </summary>
        public ServicePriceDataTable GetServicePrice(int accFlightId, int serviceId, int contractId) { return Fill<ServicePriceDataTable>("serviceprice_getserviceprice", accFlightId, serviceId, contractId); }
    }
}
