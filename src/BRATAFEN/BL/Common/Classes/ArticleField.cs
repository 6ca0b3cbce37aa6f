namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// An article field that queries filter and sort on and imports name. It converts to and from
    /// the service's article field both ways.
    /// </summary>
    public struct ArticleField
    {
        private readonly ASL.Services.Articles.ArticleField field;

        private ArticleField(ASL.Services.Articles.ArticleField field)
        {
            this.field = field;
        }

        public static readonly ArticleField Id = ASL.Services.Articles.ArticleField.Id;
        public static readonly ArticleField Number = ASL.Services.Articles.ArticleField.Number;
        public static readonly ArticleField Overridden = ASL.Services.Articles.ArticleField.Overridden;

        public static implicit operator ASL.Services.Articles.ArticleField(ArticleField field) => field.field;

        public static implicit operator ArticleField(ASL.Services.Articles.ArticleField field) => new ArticleField(field);

        public override string ToString() => field.ToString();
    }
}
