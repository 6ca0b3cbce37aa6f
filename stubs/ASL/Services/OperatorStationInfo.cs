// Stand-in for the ASL service SDK: operator stations with their production places.
using System.Collections.Generic;

namespace ASL.Services.Services.OperatorStationInfo
{
    /// <summary>A set of operator stations; ProdPlaceIDs joins the ids of all their places with commas.</summary>
    public class OperatorStationCollectionInfoDTO
    {
        public string ProdPlaceIDs { get; set; }
        public List<OperatorStationInfoDTO> OperatorStations { get; set; }
    }

    /// <summary>An operator station and its production places.</summary>
    public class OperatorStationInfoDTO
    {
        public int OperatorStationID { get; set; }
        public bool HasActiveOrder { get; set; }
        public bool SupportsMultipleOrders { get; set; }
        public List<ProdPlaceInfoDTO> ProdPlaces { get; set; }
    }

    /// <summary>A production place of an operator station.</summary>
    public class ProdPlaceInfoDTO
    {
        public int ProdPlaceID { get; set; }
    }
}
