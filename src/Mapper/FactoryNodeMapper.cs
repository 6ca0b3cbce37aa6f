/*
 * Converts the ASL factory-structure tree into the common node classes, with one pair of overloads
 * per level: site, department, operator station and production place. Each single-node Map copies
 * type, id, name, sort order and time-zone data. It fills Children by calling Map on the source
 * children, and the compiler picks that overload from the children's element type.
 * Production-place nodes copy no children, so the recursion stops there. Null nodes become null,
 * and null child lists become null.
 */
using ASL.Client;
using NodaTime;
using BRATAFEN.BL.Common;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;
using System.Collections.Generic;
using ASLDT = ASL.Services.Services.DowntimeOccasion;
using ASLNode = ASL.Services.Services.FactoryStructure;

namespace ASLClient.Mapper
{
  public static class FactoryNodeMapper
  {
    /// <summary>
    /// This is the only extension overload here, so a site list can be mapped with sites.Map(). The
    /// null-conditional returns null for a null sequence.
    /// </summary>
    public static List<BRATAFEN.BL.Common.Classes.SiteNode> Map(
            this IEnumerable<ASL.Services.Services.FactoryStructure.Nodes.SiteNode> nodes)
    {
      return nodes?.MapList(Map);
    }

    public static BRATAFEN.BL.Common.Classes.SiteNode Map(ASL.Services.Services.FactoryStructure.Nodes.SiteNode node)
    {
      BRATAFEN.BL.Common.Classes.SiteNode target = null;
      if (node != null)
      {
        target = new BRATAFEN.BL.Common.Classes.SiteNode()
        {
          Type = node.Type,
          Id = node.Id,
          Children = Map(node.Children),
          Name = node.Name,
          SortOrderNo = node.SortOrderNo,
          TimeZone = node.TimeZone,
          TimeZoneId = node.TimeZoneId,
          UtcOffsetSeconds = node.UtcOffsetSeconds,
        };
      }
      return target;
    }

    public static List<BRATAFEN.BL.Common.Classes.DepartmentNode> Map(
            IEnumerable<ASL.Services.Services.FactoryStructure.Nodes.DepartmentNode> nodes)
    {
      return nodes?.MapList(Map);
    }

    public static BRATAFEN.BL.Common.Classes.DepartmentNode Map(ASL.Services.Services.FactoryStructure.Nodes.DepartmentNode node)
    {
      BRATAFEN.BL.Common.Classes.DepartmentNode target = null;
      if (node != null)
      {
        target = new BRATAFEN.BL.Common.Classes.DepartmentNode()
        {
          Type = node.Type,
          Id = node.Id,
          Children = Map(node.Children),
          Name = node.Name,
          SortOrderNo = node.SortOrderNo,
          TimeZone = node.TimeZone,
          TimeZoneId = node.TimeZoneId,
          UtcOffsetSeconds = node.UtcOffsetSeconds,
        };
      }
      return target;
    }

    public static List<BRATAFEN.BL.Common.Classes.OperatorStationNode> Map(
            IEnumerable<ASL.Services.Services.FactoryStructure.Nodes.OperatorStationNode> nodes)
    {
      return nodes?.MapList(Map);
    }

    public static BRATAFEN.BL.Common.Classes.OperatorStationNode Map(ASL.Services.Services.FactoryStructure.Nodes.OperatorStationNode node)
    {
      BRATAFEN.BL.Common.Classes.OperatorStationNode target = null;
      if (node != null)
      {
        target = new BRATAFEN.BL.Common.Classes.OperatorStationNode()
        {
          Type = node.Type,
          Id = node.Id,
          Children = Map(node.Children),
          Name = node.Name,
          SortOrderNo = node.SortOrderNo,
          TimeZone = node.TimeZone,
          TimeZoneId = node.TimeZoneId,
          UtcOffsetSeconds = node.UtcOffsetSeconds,
        };
      }
      return target;
    }

    public static List<BRATAFEN.BL.Common.Classes.ProdplaceNode> Map(
            IEnumerable<ASL.Services.Services.FactoryStructure.Nodes.ProdPlaceNode> nodes)
    {
      return nodes?.MapList(Map);
    }

    /// <summary>
    /// There is no Children assignment here, so mapping stops at this level.
    /// </summary>
    public static BRATAFEN.BL.Common.Classes.ProdplaceNode Map(ASL.Services.Services.FactoryStructure.Nodes.ProdPlaceNode node)
    {
      BRATAFEN.BL.Common.Classes.ProdplaceNode target = null;
      if (node != null)
      {
        target = new BRATAFEN.BL.Common.Classes.ProdplaceNode()
        {
          Type = node.Type,
          Id = node.Id,
          Name = node.Name,
          SortOrderNo = node.SortOrderNo,
          TimeZone = node.TimeZone,
          TimeZoneId = node.TimeZoneId,
          UtcOffsetSeconds = node.UtcOffsetSeconds,
        };
      }
      return target;
    }
  }
}
