// Stand-in for the ASL service SDK: filter, sorting and paging criteria of article queries.
using ASL.Client;
using ASL.Services.Services.Articles;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ASL.Services.Articles.Filter
{
    /// <summary>A condition on the field By; the kinds below add their condition and value.</summary>
    public class FilterCriterion<T>
    {
        public T By { get; set; }
    }

    public class BooleanFilterCriterion<T> : FilterCriterion<T>
    {
        public BooleanFilterMethod Condition { get; set; }
    }

    public class NumberFilterCriterion<T> : FilterCriterion<T>
    {
        public NumberFilterMethod Condition { get; set; }
        public int Value { get; set; }
    }

    public class StringFilterCriterion<T> : FilterCriterion<T>
    {
        public StringFilterMethod Condition { get; set; }
        public string Culture { get; set; }
        public string Value { get; set; }
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum SortingOrder
    {
        Asc,
        Desc
    }

    public class SortingCriterion<T>
    {
        public T By { get; set; }
        public string Culture { get; set; }
        public SortingOrder Order { get; set; }
    }

    /// <summary>Which page of the result to return; PageNumber counts from 1.</summary>
    public class PagerCriterion
    {
        public int PageNumber { get; set; }
        public int ItemsPerPage { get; set; }
    }
}
