// Stand-in for the ASL service SDK: the selection that statistics clients send with their query.
using System.Collections.Generic;

namespace ASL.Client
{
    public class DataFilter
    {
        public DataFilter()
        {
        }

        public DataFilter(string period = null, string pp_id = null, string departments = null, string os_id = null,
            string orderNr = null, string shifts = null, string teams = null, string dtTypes = null, string dtTypeGroups = null,
            string articles = null, string articleNos = null, string sites = null, string taskIds = null, string users = null)
        {
            Period = period;
            ProdPlaces = pp_id;
            Departments = departments;
            OperatorStations = os_id;
            Orders = orderNr;
            Shifts = shifts;
            Teams = teams;
            DtTypes = dtTypes;
            DtTypeGroups = dtTypeGroups;
            Articles = articles;
            ArticleNos = articleNos;
            Sites = sites;
            Tasks = taskIds;
            Users = users;
        }

        public string Period { get; set; }
        public string ProdPlaces { get; set; }
        public string ProdPlaceIds => ProdPlaces;
        public string Departments { get; set; }
        public string OperatorStations { get; set; }
        public string Orders { get; set; }
        public string Shifts { get; set; }
        public string Teams { get; set; }
        public string DtTypes { get; set; }
        public string DtTypeGroups { get; set; }
        public string Articles { get; set; }
        public string ArticleNos { get; set; }
        public string Sites { get; set; }
        public string Tasks { get; set; }
        public string Users { get; set; }

        /// <summary>The query arguments, each named after the record field it selects on.</summary>
        public IEnumerable<KeyValuePair<string, string>> Arguments()
        {
            yield return new KeyValuePair<string, string>("Period", Period);
            // Place "0" stands for every place (e.g. order statistics selected by order ids alone).
            yield return new KeyValuePair<string, string>("ProdPlace_Id", ProdPlaces == "0" ? null : ProdPlaces);
            yield return new KeyValuePair<string, string>("Department_Id", Departments);
            yield return new KeyValuePair<string, string>("OperatorStation_Id", OperatorStations);
            yield return new KeyValuePair<string, string>("Order_Id", Orders);
            yield return new KeyValuePair<string, string>("Shift_Id", Shifts);
            yield return new KeyValuePair<string, string>("Team_Id", Teams);
            yield return new KeyValuePair<string, string>("DTType_Id", DtTypes);
            yield return new KeyValuePair<string, string>("DTTypeGroup_Id", DtTypeGroups);
            yield return new KeyValuePair<string, string>("Article_Id", Articles);
            yield return new KeyValuePair<string, string>("ArticleNo", ArticleNos);
            yield return new KeyValuePair<string, string>("Site_Id", Sites);
            yield return new KeyValuePair<string, string>("Task_Id", Tasks);
            yield return new KeyValuePair<string, string>("User_Id", Users);
        }
    }
}
