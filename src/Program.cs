namespace ManagerGame
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main()
        {
            using (ManagerGame game = new ManagerGame())
            {
                game.Run();
            }
        }
    }
} // End of namespace
