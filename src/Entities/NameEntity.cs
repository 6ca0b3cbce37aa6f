namespace ASLClient.Entities
{

    /// <summary>
    /// Represents information about an entity in the system
    /// </summary>
    public class NameEntity
    {
        /// <summary>
        /// Tells which kind of entity Id refers to; Id alone is not unique across kinds.
        /// </summary>
        public EntityType EntityType { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string LocalizedName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Null when no sort order is given.
        /// </summary>
        public int? SortOrderNo { get; set; }
        public string Color { get; set; }    
    }
}
