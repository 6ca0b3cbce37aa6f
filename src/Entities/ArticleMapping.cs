/*
 * Two plain data holders for an article import: options that steer how an import runs, and a
 * per-article result that carries the article, its faulty fields, a success state, the operation
 * kind and the number of affected rows.
 */
using System.Collections.Generic;

namespace ASLClient.Entities
{
    public class ArticleImportOptions
    {
        public bool IgnoreOSAttributes { get; set; }
        public List<BRATAFEN.BL.Common.Classes.ArticleField> ExactFieldsToImportWhileUpdate { get; set; }
        public bool? AllowDuplicates { get; set; }
        public bool? UpdateSentOSConnectionsOnly { get; set; }
    }

    public class ArticleImportResult
    {
        public BRATAFEN.BL.Common.Classes.Article Article { get; set; }
        public List<BRATAFEN.BL.Common.Classes.ArticleField> ArticleFaultyFields { get; set; }
        public SuccessState ArticleSuccess { get; set; }
        public OperationType Operation { get; set; }
        public int RowsAffected { get; set; }
    }
}
