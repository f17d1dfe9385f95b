/*
 * Holds an operation's type, active rounds and multiplier.
 */
namespace ManagerGame
{
    public class Operation
    {
        public OperationType OperationType { get; set; }

        public int RoundsActive { get; set; }

        public int Multiplier { get; set; }
    }
} // End of namespace
