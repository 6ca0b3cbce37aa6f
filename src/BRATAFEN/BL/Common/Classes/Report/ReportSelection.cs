using System.Collections.Generic;

namespace BRATAFEN.BL.Common.Classes.Report
{
    /// <summary>
    /// What a report covers: its time range and periods, the machines, teams, orders, articles,
    /// tasks and downtime kinds chosen, and which of these the report uses (Specification).
    /// </summary>
    public class ReportSelection
    {
        public TimeSelection TimeSelection { get; set; }
        public TimeConfig TimeConfig { get; set; }
        public ReportSpecification Specification { get; set; }
        public MachineSelection Machines { get; set; }
        public DowntimeKindSelection DowntimeKinds { get; set; }
        public List<SelectionItem> Teams { get; set; }
        public List<SelectionItem> Orders { get; set; }
        public List<ArticleSelectionItem> Articles { get; set; }
        public List<SelectionItem> Tasks { get; set; }
        /// <summary>Only downtimes with a note or an improvement text.</summary>
        public bool DtoWithNotesOnly { get; set; }
        /// <summary>Signature the log book notes are filtered by.</summary>
        public string Signature { get; set; }
        /// <summary>Include log book notes that belong to no production place.</summary>
        public bool IsNoteWithoutPP { get; set; }
    }

    /// <summary>
    /// The selected time range, the unit it was selected in and the periods it is divided into.
    /// </summary>
    public class TimeSelection
    {
        public DateRange SelectedTime { get; set; }
        public SelectionTimePeriods Period { get; set; }
        public PeriodicSelectionType PeriodicSelection { get; set; }
    }

    /// <summary>
    /// Where days and weeks start.
    /// </summary>
    public class TimeConfig
    {
        public System.DayOfWeek FirstDayOfWeek { get; set; }
        public System.TimeSpan StartTimeOfDay { get; set; }
        public System.TimeSpan StartTimeOfWeek { get; set; }
    }

    /// <summary>
    /// Which selections a report uses and how it treats machines and periods.
    /// </summary>
    public class ReportSpecification
    {
        public bool UseTopLevelMachine { get; set; }
        public bool OnePpOrOrderAllowed { get; set; }
        public bool HasTimePeriodDivision { get; set; }
        public bool HasSites { get; set; }
        public bool HasDepartments { get; set; }
        public bool HasOperatorStations { get; set; }
        public bool HasProdPlaces { get; set; }
        public bool HasTeams { get; set; }
        public bool HasOrders { get; set; }
        public bool HasArticles { get; set; }
        public bool HasTasks { get; set; }
        public bool HasDowntimeTypes { get; set; }
        public bool HasDowtimeTypeGroups { get; set; }
    }

    /// <summary>
    /// The machines chosen at each level of the factory tree.
    /// </summary>
    public class MachineSelection
    {
        public List<SelectionItem> Sites { get; set; }
        public List<SelectionItem> Departments { get; set; }
        public List<SelectionItem> OperatorStations { get; set; }
        public List<SelectionItem> ProdPlaces { get; set; }

        /// <summary>True when no machine is chosen at any level.</summary>
        public bool IsEmptyMachineSelectionInModel =>
            IsEmpty(Sites) && IsEmpty(Departments) && IsEmpty(OperatorStations) && IsEmpty(ProdPlaces);

        private static bool IsEmpty(List<SelectionItem> list) => list == null || list.Count == 0;
    }

    /// <summary>
    /// The downtime types and downtime type groups chosen.
    /// </summary>
    public class DowntimeKindSelection
    {
        public List<SelectionItem> Types { get; set; }
        public List<SelectionItem> Groups { get; set; }
    }

    /// <summary>
    /// One chosen machine, team, order, task or downtime kind, by id.
    /// </summary>
    public class SelectionItem
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// One chosen article, by number.
    /// </summary>
    public class ArticleSelectionItem
    {
        public string ArticleNo { get; set; }
    }
}
