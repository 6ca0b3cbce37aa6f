/*
 * Copies a statistics CsField's name, number and value from the ASL service type into the common
 * CsField. A null field maps to null, and a null list maps to null.
 */
using ASL.Client;
using CsField = BRATAFEN.BL.Common.Classes.CsField;
using ASLCsField = ASL.Services.Services.OverallStatistics.CsField;

namespace ASLClient.Mapper
{
  public static class CsFieldMapper
  {
    public static CsField Map(ASLCsField field)
    {
      return field != null ? new CsField
      {
        Name = field.Name,
        Number = field.Number,
        Value = field.Value,
      } : null;
    }

    public static System.Collections.Generic.List<CsField> Map(System.Collections.Generic.IEnumerable<ASLCsField> list)
    {
      if (list == null) return null;
      return list.MapList(Map);
    }
  }
}
