/*
 * Turns a raw attachment record into an AttachData, storing file contents as Base64 and link
 * contents as text. MapType and MapData each receive the same caller-supplied type and bytes, so a
 * link whose text passes neither IsLocalPath nor IsUri ends up with type Unknown.
 */
using System.Linq;
using ASL.Services.Services.Attachments;
using BRATAFEN.BL.Common.Classes;
using BRATAFEN.BL.Common.Extensions;

namespace ASLClient.Mapper
{
	public static class AttachDataMapper
	{
		private static AttachmentDataType MapType(AttachmentDataType dataType, byte[] data)
		{
			if (dataType != AttachmentDataType.LinkDB)
			{
				return dataType;
			}

			// Each byte becomes one char of the same code, so bytes 0x43 0x3A give "C:".
			var dataString = string.Join(string.Empty, data.ToList().Select(b => (char)b));
			return dataString.IsLocalPath() || dataString.IsUri() ? AttachmentDataType.LinkDB : AttachmentDataType.Unknown;
		}

		private static string MapData(AttachmentDataType dataType, byte[] data)
		{
			if (dataType == AttachmentDataType.Unknown)
			{
				return null;
			}

			if (dataType == AttachmentDataType.FileDB)
			{
				return System.Convert.ToBase64String(data);
			}

			var dataString = string.Join(string.Empty, data.ToList().Select(b => (char)b));
			if (dataString.IsLocalPath() && !dataString.StartsWith("file://"))
			{
				dataString = "file://" + dataString;
			}

			return dataString.IsLocalPath() || dataString.IsUri() ? dataString : null;
		}

		public static AttachData Map(
			long dto_Id,
			long attach_Id,
			byte[] data,
			string notes,
			string oper,
			NodaTime.ZonedDateTime updated,
			AttachmentDataType dataType)
		{
			// Success only reflects whether any bytes arrived, not whether the type or data
			// survived mapping.
			return new AttachData
			{
				Dto_Id = dto_Id,
				Attach_Id = attach_Id,
				DataType = MapType(dataType, data),
				Data = MapData(dataType, data),
				Notes = notes,
				Operator = oper,
				Updated = updated,
				Success = data.Length > 0
			};
		}
	}
}
