/*
 * Looks up the route type for a route through a Sel_ListCityRouteTypeTableAdapter that is created
 * lazily.
 */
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
    public class ListCityBLL
    {
        private Sel_ListCityRouteTypeTableAdapter _listCityAdapter = null;
        protected Sel_ListCityRouteTypeTableAdapter Adapter
        {
            get
            {
                if (_listCityAdapter == null)
                    _listCityAdapter = new Sel_ListCityRouteTypeTableAdapter();

                return _listCityAdapter;
            }
        }

        
        /// <summary>
        /// Only the first column of the first row is read. An empty result makes Rows[0] throw
        /// IndexOutOfRangeException, which is not caught here.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public string GetRouteType(string route)
        {
            Sel_ListCityRouteTypeRow row = (Sel_ListCityRouteTypeRow)Adapter.GetData(route).Rows[0];
            return row[0].ToString();
        }
    }
}
