namespace ManagerGame
{
    /// <summary>
    /// How happy a company's workers are. The int value is added to the workers in the income formula.
    /// </summary>
    public enum Happiness
    {
        NotThatHappy,
        Content,
        Happy
    }
} // End of namespace
