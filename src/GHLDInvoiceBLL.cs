using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using RevenueDAL.RevenueTableAdapters;
using System.ComponentModel;
using Utilities;
using RevenueDAL.Revenue;

namespace RevenueBLL
{
    [System.ComponentModel.DataObject]
    public class GHLDInvoiceBLL
    {
        private GHLDInvoiceTableAdapter _Adapter = null;
        protected GHLDInvoiceTableAdapter Adapter
        {
            get
            {
                if (_Adapter == null)
                    _Adapter = new GHLDInvoiceTableAdapter();

                return _Adapter;
            }
        }

        /// <summary>
        /// Returns 0 for an empty carrier. Any error, including a null result from the database,
        /// is thrown as BLLException, so a failure never reads as not locked.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public int CheckCarrierInvoiceIsLocked(string carrier, DateTime date, string invoiceType, string flightType, string routeType, int mode)
        {
            try
            {
                int result = 0;
                if(carrier!="")
                    result = (int)Adapter.CheckCarrierInvoiceIsLocked(carrier, date, invoiceType, flightType, routeType, mode);

                return result;
            }
            catch (Exception ex)
            { throw new BLLException(ex.Message, ex); }
        }
    }
}
