namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// A document attached to an article (or to its settings on one operator station).
    /// </summary>
    public class ArticleDocument
    {
        public int Id { get; set; }
        public int Article_Id { get; set; }
        public int? OperatorStation_Id { get; set; }
        public string Name { get; set; }
        public string FileExtension { get; set; }
        public string FileMimeType { get; set; }
        public string Uri { get; set; }
    }
}
