/*
 * Converts article documents between the service DTO shape and the shared business class in both
 * directions, copying field by field. The DTO's nested file type is flattened into extension and
 * MIME type fields and rebuilt on the way back. The list overloads map each element through
 * MapList.
 */
using BRATAFEN.BL.Common.Classes;
using System.Collections.Generic;

namespace ASLClient.Mapper
{
    public static class ArticleDocumentMapper
    {
        public static ArticleDocument Map(ASL.Services.Articles.Services.Article.ArticleDocument asl)
        {
            // A null input gives an empty document rather than null, unlike MapToAsl; a non-null
            // input whose Type is null throws a NullReferenceException when Type.Extension is
            // read.
            if (asl == null) return new ArticleDocument();
            return new ArticleDocument()
            {
                Article_Id = asl.Article_Id,
                OperatorStation_Id = asl.OperatorStation_Id,
                Id = asl.Id,
                Name = asl.Name,
                FileExtension = asl.Type.Extension,
                FileMimeType = asl.Type.MimeType,
                Uri = asl.Uri

            };
        }

        public static List<ArticleDocument> Map(IEnumerable<ASL.Services.Articles.Services.Article.ArticleDocument> list)
        {
            // A null list stays null rather than becoming an empty list.
            if (list == null) return null;
            return list.MapList(Map);
        }

        public static ASL.Services.Articles.Services.Article.ArticleDocument MapToAsl(ArticleDocument doc)
        {
            // Null maps to null here, and a new FileType is always created, even when both file
            // fields are null.
            if (doc == null) return null;
            return new ASL.Services.Articles.Services.Article.ArticleDocument()
            {
                Article_Id = doc.Article_Id,
                OperatorStation_Id = doc.OperatorStation_Id,
                Id = doc.Id,
                Name = doc.Name,
                Type = new ASL.Services.Articles.FileType() { Extension = doc.FileExtension, MimeType = doc.FileMimeType },
                Uri = doc.Uri
            };
        }

        public static List<ASL.Services.Articles.Services.Article.ArticleDocument> MapToAsl(IEnumerable<ArticleDocument> list)
        {
            // A null list stays null; each element goes through the single-document MapToAsl.
            if (list == null) return null;
            return list.MapList(MapToAsl);
        }


    }
}
