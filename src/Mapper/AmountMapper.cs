/*
 * Converts ASL amount records into the common Amount type, stamping each with caller-supplied
 * system units, and folds several Amounts into one per machine. There are two factory-division
 * source variants and one service DTO. Single-item Map overloads return null for null input. The
 * list overloads return null for a null sequence and otherwise pass the single-item overload to
 * MapList. Aggregate works on Amounts that are already mapped, so callers map first and group
 * second.
 */
using ASL.Client;
using NodaTime;
using BRATAFEN.BL.Common;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System.Linq;
using System.Collections.Generic;
using ASL.Client.Amount;
using ASL.Services.Services.Amount;

namespace ASLClient.Mapper
{
  public static class AmountMapper
  {
    public static Amount Map(ASL.Client.Amount.FactoryDivisionAmountWithGoal aslAmount, string systemUnits)
    {
      if (aslAmount != null)
      {
        return new Amount
        {
          TotalProducedAmount = aslAmount.TotalProducedAmount,
          ApprovedAmount = aslAmount.ApprovedAmount,
          ScrappedAmount = aslAmount.ScrappedAmount,
          AmountGoal = aslAmount.AmountGoal,
          ApprovedAmountGoal = aslAmount.ApprovedAmountGoal,
          Units = aslAmount.Units,
          SystemUnits = systemUnits,
          Machine_Id = aslAmount.FactoryDivisionId
        };
      }
      return null;
    }

    public static List<Amount> Map(this IEnumerable<ASL.Client.Amount.FactoryDivisionAmountWithGoal> list, string systemUnits)
    {
      if (list == null) return null;
      return list.MapList(asl => Map(asl, systemUnits));
    }

    /// <summary>
    /// Field for field this is the same as the FactoryDivisionAmountWithGoal overload, with only
    /// the source type differing, so a change to one mapping has to be made in both to keep the two
    /// sources mapping alike.
    /// </summary>
    public static Amount Map(ASL.Client.Amount.FactoryDivisionAmountOeeWithGoal aslAmount, string systemUnits)
    {
      if (aslAmount != null)
      {
        return new Amount
        {
          TotalProducedAmount = aslAmount.TotalProducedAmount,
          ApprovedAmount = aslAmount.ApprovedAmount,
          ScrappedAmount = aslAmount.ScrappedAmount,
          AmountGoal = aslAmount.AmountGoal,
          ApprovedAmountGoal = aslAmount.ApprovedAmountGoal,
          Units = aslAmount.Units,
          SystemUnits = systemUnits,
          Machine_Id = aslAmount.FactoryDivisionId
        };
      }
      return null;
    }

    public static List<Amount> Map(this IEnumerable<ASL.Client.Amount.FactoryDivisionAmountOeeWithGoal> list, string systemUnits)
    {
      if (list == null) return null;
      return list.MapList(asl => Map(asl, systemUnits));
    }
    
    /// <summary>
    /// Unlike the factory-division overloads, the machine id here comes from ProdPlace_Id.
    /// systemUnits may be omitted, in which case the parameter default is stored.
    /// </summary>
    public static Amount Map(ASL.Services.Services.Amount.AmountWithGoalDTO aslAmount, string systemUnits = "")
    {
      if (aslAmount != null)
      {
        return new Amount
        {
          TotalProducedAmount = aslAmount.TotalProducedAmount,
          ApprovedAmount = aslAmount.ApprovedAmount,
          ScrappedAmount = aslAmount.ScrappedAmount,
          AmountGoal = aslAmount.AmountGoal,
          ApprovedAmountGoal = aslAmount.ApprovedAmountGoal,
          Units = aslAmount.Units,
          SystemUnits = systemUnits,
          Machine_Id = aslAmount.ProdPlace_Id
        };
      }
      return null;
    }

    /// <summary>
    /// This overload is not declared as an extension method, so it must be called as
    /// AmountMapper.Map(list, units) rather than on the sequence.
    /// </summary>
    public static List<Amount> Map(IEnumerable<ASL.Services.Services.Amount.AmountWithGoalDTO> list, string systemUnits)
    {
      if (list == null) return null;
      return list.MapList(asl => Map(asl, systemUnits));
    }

    /// <summary>
    /// Sums every numeric field across amountsToGroup and labels the result with machineId. A null
    /// list gives zero for every sum through the ?? fallback, and an empty list also sums to zero.
    /// </summary>
    public static Amount Aggregate(List<Amount> amountsToGroup, int machineId, string systemUnits)
    {
      return new Amount
      {
        TotalProducedAmount = amountsToGroup?.Sum(a => a.TotalProducedAmount) ?? 0,
        ApprovedAmount = amountsToGroup?.Sum(a => a.ApprovedAmount) ?? 0,
        ScrappedAmount = amountsToGroup?.Sum(a => a.ScrappedAmount) ?? 0,
        AmountGoal = amountsToGroup?.Sum(a => a.AmountGoal) ?? 0,
        ApprovedAmountGoal = amountsToGroup?.Sum(a => a.ApprovedAmountGoal) ?? 0,
        Units = (amountsToGroup?.Select(a => a.Units).Distinct().Count() == 1) ? amountsToGroup.First().Units : systemUnits,
        SystemUnits = systemUnits,
        Machine_Id = machineId
      };
    }
  }
}
