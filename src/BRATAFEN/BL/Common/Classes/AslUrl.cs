namespace BRATAFEN.BL.Common.Classes
{
    /// <summary>
    /// The base URL of the ASL service, handed to every client (e.g. "http://server:8080/asl").
    /// </summary>
    public class AslUrl
    {
        public AslUrl(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
