namespace ManagerGame
{
    /// <summary>
    /// The kinds of business on the map; each has one building and door.
    /// </summary>
    public enum BusinessType
    {
        Pub,
        DrugJoint,
        PimpCave
    }
} // End of namespace
