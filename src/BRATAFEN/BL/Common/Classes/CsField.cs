namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// An order attribute field (CS field): its number, name and value.
    /// </summary>
    public class CsField
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
