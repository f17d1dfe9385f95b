/*
 * Static start settings; MoneyAtStart seeds each newly created manager.
 */
namespace ManagerGame
{
    public class Options : ManagerGame
    {
        public static int MoneyAtStart { get; set; }

        public static int TurnsAtStart { get; set; }
    }
} // End of namespace
