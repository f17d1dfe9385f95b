namespace ManagerGame
{
    /// <summary>
    /// The kinds of operation a company can run; a sauna is the special treatment.
    /// </summary>
    public enum OperationType
    {
        Sauna
    }
} // End of namespace
