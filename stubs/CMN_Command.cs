// Stand-in for the application's CMN_Command module (the command pattern base), which is not part of this library.
namespace CMN_Command
{
    /// <summary>
    /// A command that can be executed.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        void Do();
    }

    /// <summary>
    /// The base class of every command.
    /// </summary>
    public abstract class CMN_Command : ICommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        public abstract void Do();
    }
}
